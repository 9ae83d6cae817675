/*
 * A class with no state whose only constructor takes no arguments and does nothing.
 */
using PARISMessage;

namespace PARISMessageHandler
{
    public class TicketTrafficLogger
    {
        public TicketTrafficLogger()
        { }
    }
}
