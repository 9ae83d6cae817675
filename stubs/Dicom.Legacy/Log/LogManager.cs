// Stand-in for fo-dicom's logging front Dicom.Log (not served by any registry): LogManager.Default
// hands out named loggers; NLogManager hands each message on to NLog under the same name.
using System;

namespace Dicom.Log
{
    public enum LogLevel { Debug, Info, Warning, Error, Fatal }

    public abstract class Logger
    {
        public abstract void Log(LogLevel level, string msg, params object[] args);

        public void Debug(string msg, params object[] args) => Log(LogLevel.Debug, msg, args);
        public void Info(string msg, params object[] args) => Log(LogLevel.Info, msg, args);
        public void Warn(string msg, params object[] args) => Log(LogLevel.Warning, msg, args);
        public void Error(string msg, params object[] args) => Log(LogLevel.Error, msg, args);
        public void Fatal(string msg, params object[] args) => Log(LogLevel.Fatal, msg, args);
    }

    public class LogManager
    {
        /// <summary>Until it is set, loggers drop every message.</summary>
        public static LogManager Default { get; set; } = new LogManager();

        public virtual Logger GetLogger(string name) => new NullLogger();

        private sealed class NullLogger : Logger
        {
            public override void Log(LogLevel level, string msg, params object[] args) { }
        }
    }

    public class NLogManager : LogManager
    {
        public override Logger GetLogger(string name) => new NLogLogger(NLog.LogManager.GetLogger(name));

        private sealed class NLogLogger : Logger
        {
            private readonly NLog.Logger logger;

            public NLogLogger(NLog.Logger logger) => this.logger = logger;

            public override void Log(LogLevel level, string msg, params object[] args)
            {
                var nlogLevel = level == LogLevel.Debug ? NLog.LogLevel.Debug
                    : level == LogLevel.Info ? NLog.LogLevel.Info
                    : level == LogLevel.Warning ? NLog.LogLevel.Warn
                    : level == LogLevel.Error ? NLog.LogLevel.Error
                    : NLog.LogLevel.Fatal;
                logger.Log(nlogLevel, args == null || args.Length == 0 ? msg : string.Format(msg, args));
            }
        }
    }
}
