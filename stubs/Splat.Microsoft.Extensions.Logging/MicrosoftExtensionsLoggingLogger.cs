// Stands in for Splat.Microsoft.Extensions.Logging's MicrosoftExtensionsLoggingLogger.
using System;
using System.Linq;
using MsLogLevel = Microsoft.Extensions.Logging.LogLevel;

namespace Splat.Microsoft.Extensions.Logging
{
    /// <summary>
    /// A Splat logger that writes to a Microsoft.Extensions.Logging logger.
    /// </summary>
    public sealed class MicrosoftExtensionsLoggingLogger : ILogger
    {
        private static readonly LogLevel[] Levels = { LogLevel.Debug, LogLevel.Info, LogLevel.Warn, LogLevel.Error, LogLevel.Fatal };

        private readonly global::Microsoft.Extensions.Logging.ILogger _inner;

        public MicrosoftExtensionsLoggingLogger(global::Microsoft.Extensions.Logging.ILogger inner)
        {
            _inner = inner;
        }

        /// <summary>
        /// The lowest level the inner logger has enabled.
        /// </summary>
        public LogLevel Level => Levels.FirstOrDefault(level => _inner.IsEnabled(ToMsLogLevel(level)), LogLevel.Fatal);

        public void Write(string message, LogLevel logLevel) => Log(logLevel, null, message);

        public void Write(Exception exception, string message, LogLevel logLevel) => Log(logLevel, exception, message);

        /// <summary>
        /// This overload and the next one ignore the type argument in this stub, unlike Splat,
        /// which wraps the write in a logging scope named after the type.
        /// </summary>
        public void Write(string message, Type type, LogLevel logLevel) => Log(logLevel, null, message);

        public void Write(Exception exception, string message, Type type, LogLevel logLevel) => Log(logLevel, exception, message);

        private void Log(LogLevel logLevel, Exception exception, string message)
        {
            _inner.Log(ToMsLogLevel(logLevel), default, message, exception, (state, _) => state);
        }

        private static MsLogLevel ToMsLogLevel(LogLevel logLevel) => logLevel switch
        {
            LogLevel.Debug => MsLogLevel.Debug,
            LogLevel.Info => MsLogLevel.Information,
            LogLevel.Warn => MsLogLevel.Warning,
            LogLevel.Error => MsLogLevel.Error,
            _ => MsLogLevel.Critical,
        };
    }
}
