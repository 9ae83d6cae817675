using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using NLog;

namespace PARISMessageHandler
{
    /// <summary>
    /// The message server: reads its settings, answers PARISClient requests on TCP and runs the
    /// background work on a timer.
    /// </summary>
    public class Program
    {
        private static Logger logger = LogManager.GetLogger("message");

        public static int Port = 7100;
        /// <summary>
        /// Milliseconds between the end of one background run and the start of the next.
        /// </summary>
        public static int BackgroundInterval = 60000;
        private static Timer backgroundTimer;

        static void Main()
        {
            ReadSettings();
            Start(Port);
            StartBackgroundWork();
            logger.Info("Listening on port " + Port);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Each appSettings key "Class.Field" sets that public static field, e.g.
        /// "NHibernateSession.ConnectionString" or "TicketHandler.TicketOutGoingPath".
        /// </summary>
        public static void ReadSettings()
        {
            foreach (string key in ConfigurationManager.AppSettings)
            {
                var field = Type.GetType("PARISMessageHandler." + key.Substring(0, key.LastIndexOf('.'))).GetField(key.Substring(key.LastIndexOf('.') + 1));
                field.SetValue(null, Convert.ChangeType(ConfigurationManager.AppSettings[key], field.FieldType));
            }
        }

        /// <summary>
        /// Serves MessageHandler.HandleMessage: one request per connection, the request and the reply
        /// each framed as a 4-byte length followed by the payload.
        /// </summary>
        public static TcpListener Start(int port)
        {
            var handler = new MessageHandler();
            var listener = new TcpListener(IPAddress.Any, port);
            listener.Start();
            Task.Run(() =>
            {
                while (true)
                {
                    var client = listener.AcceptTcpClient();
                    Task.Run(() => Serve(handler, client));
                }
            });
            return listener;
        }

        private static void Serve(MessageHandler handler, TcpClient client)
        {
            try
            {
                using (client)
                {
                    var stream = client.GetStream();
                    var reply = handler.HandleMessage(ReadBytes(stream, BitConverter.ToInt32(ReadBytes(stream, 4), 0)));
                    stream.Write(BitConverter.GetBytes(reply.Length), 0, 4);
                    stream.Write(reply, 0, reply.Length);
                }
            }
            catch (Exception e)
            {
                logger.Error("Serve - " + e.Message);
            }
        }

        private static byte[] ReadBytes(Stream stream, int count)
        {
            var buffer = new byte[count];
            for (int read = 0, n; read < count; read += n)
                if ((n = stream.Read(buffer, read, count - read)) == 0)
                    throw new EndOfStreamException();
            return buffer;
        }

        /// <summary>
        /// Tickets, scheduling and sending images, one after another, each with handlers made for the run (so lines
        /// added to sitemap.txt count from the next run); the next run starts BackgroundInterval after the last one
        /// ended, so runs never overlap, and a job that fails is logged without keeping the others from their turn.
        /// </summary>
        public static void StartBackgroundWork()
        {
            backgroundTimer = new Timer(state =>
            {
                foreach (Action job in new Action[] { () => new TicketHandler().HandleTickets(), () => new AutoScheduler().DoAutoAssignment(), () => new DicomHandler().HandleSendImages() })
                {
                    try
                    {
                        job();
                    }
                    catch (Exception e)
                    {
                        logger.Error("Background - " + e.Message);
                    }
                }
                backgroundTimer.Change(BackgroundInterval, Timeout.Infinite);
            });
            backgroundTimer.Change(0, Timeout.Infinite);
        }
    }
}
