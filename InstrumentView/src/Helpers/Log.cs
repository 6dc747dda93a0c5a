using System;
using log4net;

namespace InstrumentView.Helpers
{
    /// <summary>
    /// Writes log entries through log4net, under a logger named after the calling type. Where the
    /// entries go is set by the application's log4net configuration.
    /// </summary>
    public static class Log
    {
        public static void Error(Type type, Exception ex)
        {
            LogManager.GetLogger(type).Error(ex.Message, ex);
        }

        public static void Warn(Type type, string format, params object[] args)
        {
            LogManager.GetLogger(type).WarnFormat(format, args);
        }

        public static void Info(Type type, string format, params object[] args)
        {
            LogManager.GetLogger(type).InfoFormat(format, args);
        }

        public static void Debug(Type type, string format, params object[] args)
        {
            LogManager.GetLogger(type).DebugFormat(format, args);
        }
    }
}
