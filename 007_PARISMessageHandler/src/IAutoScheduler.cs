/*
 * Declares a single automatic-assignment operation that takes no input and returns nothing.
 */
namespace PARISMessageHandler
{
    interface IAutoScheduler
    {
        void DoAutoAssignment();
    }
}
