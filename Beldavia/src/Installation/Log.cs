using System;
using log4net;

namespace Beldavia.Installation
{
    /// <summary>
    /// The installation's log.
    /// </summary>
    public static class Log
    {
        private static readonly ILog log = LogManager.GetLogger("Beldavia.Installation");

        public static void Error(string message, Exception exception)
        {
            log.Error(message, exception);
        }

        public static void Warn(string message, Exception exception)
        {
            log.Warn(message, exception);
        }
    }

    /// <summary>
    /// Thrown when a value is asked for from a web.config section that is encrypted.
    /// </summary>
    public class WebConfigEncryptedException : Exception
    {
        public WebConfigEncryptedException(string message) : base(message)
        {
        }
    }
}
