// Stand-in for fo-dicom's logging front Dicom.Log (not served by any registry): LogManager.Default
// hands out named loggers; NLogManager hands each message on to NLog under the same name.

namespace Dicom.Log
{
    /// <summary>What the client logs: the association's progress, at level Info.</summary>
    public abstract class Logger
    {
        public abstract void Info(string msg, params object[] args);
    }

    public class LogManager
    {
        /// <summary>Until it is set, loggers drop every message.</summary>
        public static LogManager Default { get; set; } = new LogManager();

        public virtual Logger GetLogger(string name) => new NullLogger();

        private sealed class NullLogger : Logger
        {
            public override void Info(string msg, params object[] args) { }
        }
    }

    public class NLogManager : LogManager
    {
        public override Logger GetLogger(string name) => new NLogLogger(NLog.LogManager.GetLogger(name));

        private sealed class NLogLogger : Logger
        {
            private readonly NLog.Logger logger;

            public NLogLogger(NLog.Logger logger) => this.logger = logger;

            public override void Info(string msg, params object[] args) =>
                logger.Info(args == null || args.Length == 0 ? msg : string.Format(msg, args));
        }
    }
}
