/*
 * Writes log lines through a single NLog logger, prefixing each with the calling line number and
 * member name, which the caller attributes fill in at each call site. The three public WriteLine
 * overloads take a message in either argument order, or an exception. All of them end in the
 * private LogWriting methods, which pick the NLog level from LogTypes.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;

namespace EigerPcClient.Utils
{
    public static class LogHelper
    {
        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Extension form: LogTypes.Debug.WriteLine(msg) gives the same line as WriteLine(msg,
        /// LogTypes.Debug).
        /// </summary>
        public static void WriteLine(this LogTypes logTypes, string message, [CallerMemberName] string callerMemberName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = 0)
        {
            LogWriting(logTypes, $"[{callerLineNumber}][{callerMemberName}] {message}");
        }

        public static void WriteLine(string message, LogTypes logTypes, [CallerMemberName] string callerMemberName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = 0)
        {
            LogWriting($"[{callerLineNumber}][{callerMemberName}] {message}", logTypes);
        }

        public static void WriteLine(Exception ex, LogTypes logTypes, [CallerMemberName] string callerMemberName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = 0)
        {
            // A null exception still produces a line instead of throwing.
            if (ex == null) { LogWriting($"[{callerLineNumber}][{callerMemberName}] ex is null ????", logTypes); return; }
            var builder = new StringBuilder($"[{callerLineNumber}][{callerMemberName}] {ex.GetType()}: {ex.Message}").AppendLine();
            if (!string.IsNullOrEmpty(ex.StackTrace)) { builder.AppendLine(ex.StackTrace); }
            var count = 0;
            // Walks the InnerException chain to its end; with two nested exceptions the sections
            // read "InnerException (0)" and "InnerException (1)", each after a dashed separator.
            while ((ex = ex.InnerException) != null)
            {
                builder.AppendLine("----------------").AppendLine($"InnerException ({count++}) {ex.GetType()}: {ex.Message}");
                if (!string.IsNullOrEmpty(ex.StackTrace)) { builder.AppendLine(ex.StackTrace); }
            }
            // The builder is passed as an object and turned into text by the interpolation in
            // LogWriting.
            LogWriting(builder, logTypes);
        }

        /// <summary>
        /// callerMemberNameはC#4.5 (VS2012)以降である必須
        /// </summary>
        private static void LogWriting(this LogTypes logTypes, object message)
        {
            // A LogTypes value not listed here writes nothing.
            switch (logTypes)
            {
                case LogTypes.Trace: logger.Trace($"{message}"); break;
                case LogTypes.Debug: logger.Debug($"{message}"); break;
                case LogTypes.Info: logger.Info($"{message}"); break;
                case LogTypes.Warn: logger.Warn($"{message}"); break;
                case LogTypes.Error: logger.Error($"{message}"); break;
                case LogTypes.Fatal: logger.Fatal($"{message}"); break;
            }
        }
        private static void LogWriting(object message, LogTypes logTypes)
        {
            switch (logTypes)
            {
                case LogTypes.Trace: logger.Trace($"{message}"); break;
                case LogTypes.Debug: logger.Debug($"{message}"); break;
                case LogTypes.Info: logger.Info($"{message}"); break;
                case LogTypes.Warn: logger.Warn($"{message}"); break;
                case LogTypes.Error: logger.Error($"{message}"); break;
                case LogTypes.Fatal: logger.Fatal($"{message}"); break;
            }
        }
    }
}
