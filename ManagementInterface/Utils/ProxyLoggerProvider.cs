/*
 * Exposes an existing ILoggerFactory as an ILoggerProvider, so a separately built logging pipeline
 * writes into the application's loggers.
 */
using Microsoft.Extensions.Logging;

namespace ManagementInterface.Utils
{
    public sealed class ProxyLoggerProvider : ILoggerProvider
    {
        private readonly ILoggerFactory _loggerFactory;

        public ProxyLoggerProvider(ILoggerFactory loggerFactory)
        {
            _loggerFactory = loggerFactory;
        }

        public ILogger CreateLogger(string categoryName)
        {
            return _loggerFactory.CreateLogger(categoryName);
        }

        /// <summary>
        /// Leaves the wrapped factory undisposed; its lifetime stays with whoever supplied it.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
