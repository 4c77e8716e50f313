using System;
using System.Text;

namespace Beldavia
{
    /// <summary>
    /// Base class of the library's exceptions, with helpers that turn exceptions into report text.
    /// </summary>
    [Serializable]
    public class BaseException : Exception
    {
        public BaseException(string message) : base(message)
        {
        }

        /// <summary>
        /// The type, message and stack trace of the exception and of each inner exception.
        /// </summary>
        public static string ExceptionToString(Exception ex)
        {
            return ExceptionToString(ex, null);
        }

        /// <summary>
        /// <paramref name="message"/> on the first line (when given), then the type, message and
        /// stack trace of the exception and of each inner exception.
        /// </summary>
        public static string ExceptionToString(Exception ex, string message)
        {
            var sb = new StringBuilder();
            if (!string.IsNullOrEmpty(message))
            {
                sb.AppendLine(message);
            }
            for (Exception e = ex; e != null; e = e.InnerException)
            {
                if (e != ex)
                {
                    sb.AppendLine("---> Inner exception:");
                }
                sb.AppendLine(e.GetType().FullName + ": " + e.Message);
                if (e.StackTrace != null)
                {
                    sb.AppendLine(e.StackTrace);
                }
            }
            return sb.ToString();
        }
    }
}
