namespace Beldavia.SharePoint
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Flags enum: Public (7) is Critical|Information|SqlQueries and All (15) adds Internal, so a
    /// writer registered at Public receives everything except Internal.
    /// </summary>
    [Flags]
    public enum LogLevel
    {
        None = 0,
        Critical = 1,
        Information = 2,
        SqlQueries = 4,
        Internal = 8,
        Public = 7,
        ErrorAndWarningsAndData = Public,
        All = 15,
    }

    public delegate void LogWriterHandler(string message, LogLevel level);

    /// <summary>
    /// Provides methods to send either diagnostic or bug messages to registered listeners.
    /// </summary>
    public static class LogUtil
    {
        static readonly object RegisteredLogWritersLock = new object();

        private static string _eventLogSourceName;

        /// <summary>
        /// Maps each writer to the level mask it accepts; a message goes to a writer only when its
        /// level shares a bit with that mask.
        /// </summary>
        private static Dictionary<LogWriterHandler, LogLevel> _registeredLogWriters;

        private static bool IsLoggingEnabled
        {
            get
            {
                // Every Log overload checks this first, so with no writers registered or Disabled
                // set, messages are dropped before any formatting work.
                return !Disabled && RegisteredLogWriters.Count > 0;
            }
        }

        static public bool Disabled { get; set; }

        private static Dictionary<LogWriterHandler, LogLevel> RegisteredLogWriters
        {
            get
            {
                // Double-checked creation: the lock is taken only while the dictionary is still
                // null.
                if (_registeredLogWriters != null)
                {
                    return _registeredLogWriters;
                }

                lock (RegisteredLogWritersLock)
                {
                    if (_registeredLogWriters == null)
                    {
                        _registeredLogWriters = new Dictionary<LogWriterHandler, LogLevel>();
                    }
                }

                return _registeredLogWriters;
            }
        }

        /// <summary>
        /// Logs generated log messages to a Windows event log
        /// </summary>
        /// <param name="source">The event log source</param>
        /// <param name="logLevel">The event log entries will be logged at this level</param>
        public static void LogToEventLog(string source, LogLevel logLevel)
        {
            // Failures here are logged rather than thrown, so feature set-up goes on without
            // event-log output.
            try
            {
                if (string.IsNullOrEmpty(source))
                {
                    throw new ArgumentNullException("source");
                }

                // The source name is stored in a single static field, so a later call with another
                // source redirects all event-log writes to that source.
                _eventLogSourceName = source;
                if (!EventLog.SourceExists(_eventLogSourceName))
                {
                    // Creating an event source requires rights the calling process may lack; that
                    // failure lands in the catch below.
                    EventLog.CreateEventSource(_eventLogSourceName, "Application");
                }

                // Prevents registering the event-log writer twice; when it is already present, the
                // level from this call is ignored and the first level stays.
                if (!RegisteredLogWriters.Any(pair => pair.Key == WriteToEventLog))
                {
                    RegisteredLogWriters.Add(WriteToEventLog, logLevel);
                }
            }
            catch (Exception ex)
            {
                // Goes to whatever writers are already registered; if none are, the warning is
                // silently dropped.
                LogUtil.Log("Warning: Cannot attach log to event log source " + source + ". Logging to this source will be disabled.", ex);
            }
        }

        /// <summary>
        /// Logs a message to the registered listeners at LogLevel.Information.
        /// </summary>
        /// <param name="message">The message to log</param>
        public static void Log(string message)
        {
            if (!IsLoggingEnabled)
            {
                return;
            }

            Log(message, LogLevel.Information);
        }

        /// <summary>
        /// Logs a message to the registered listeners at the specified LogLevel
        /// </summary>
        /// <param name="message">The message to log</param>
        /// <param name="level">The log level to associate with the message</param>
        public static void Log(string message, LogLevel level)
        {
            if (!IsLoggingEnabled)
            {
                return;
            }

            if (message == null)
            {
                return;
            }

            WriteToLog(message, level);
        }

        /// <summary>
        /// Logs a formatted message to the registered listeners at the specified LogLevel
        /// </summary>
        /// <param name="level">The log level to associate with the message</param>
        /// <param name="format">Format string</param>
        /// <param name="args">Format arguments</param>
        public static void Log(LogLevel level, string format, params object[] args)
        {
            if (!IsLoggingEnabled)
            {
                return;
            }

            Log(string.Format(CultureInfo.CurrentCulture, format, args), level);
        }

        /// <summary>
        /// Logs a formatted message to the registered listeners at LogLevel.Information.
        /// </summary>
        /// <param name="format">Format string</param>
        /// <param name="args">Format arguments</param>
        public static void Log(string format, params object[] args)
        {
            if (!IsLoggingEnabled)
            {
                return;
            }

            Log(string.Format(CultureInfo.CurrentCulture, format, args));
        }

        /// <summary>
        /// Logs a command to the registered listeners at LogLevel.SqlQueries.
        /// </summary>
        /// <param name="cmd">The command to log</param>
        public static void Log(IDbCommand cmd)
        {
            if (!IsLoggingEnabled)
            {
                return;
            }

            if (cmd == null)
            {
                return;
            }

            var sb = new StringBuilder();
            sb.AppendLine(cmd.CommandText);

            for (int i = 0; i < cmd.Parameters.Count; i++)
            {
                // Null parameter values print as "<null>" so each line always shows a value.
                object value = ((IDataParameter)cmd.Parameters[i]).Value ?? "<null>";
                sb.AppendFormat(
                    "Param {0}: {1}, {2} = {3}\n",
                    i,
                    ((IDataParameter)cmd.Parameters[i]).DbType,
                    ((IDataParameter)cmd.Parameters[i]).ParameterName,
                    value);
            }

            Log(sb.ToString(), LogLevel.SqlQueries);
        }

        /// <summary>
        /// Logs an exception to the registered listeners at LogLevel.Critical.
        /// </summary>
        /// <param name="ex">The exception to log</param>
        public static void Log(Exception ex)
        {
            if (!IsLoggingEnabled)
            {
                return;
            }

            Log(ex, LogLevel.Critical);
        }

        /// <summary>
        /// Logs an exception to the registered listeners at the specified LogLevel.
        /// </summary>
        /// <param name="ex">The exception to log</param>
        /// <param name="level">The log level to associate with the message</param>
        public static void Log(Exception ex, LogLevel level)
        {
            if (!IsLoggingEnabled)
            {
                return;
            }

            // Passing an empty message makes the three-argument overload substitute "Exception
            // caught".
            Log(string.Empty, ex, level);
        }

        /// <summary>
        /// Logs a message with an exception stack to the registered listeners at LogLevel.Critical.
        /// </summary>
        /// <param name="message">An accompanying explanation of the error</param>
        /// <param name="ex">The exception to log</param>
        public static void Log(string message, Exception ex)
        {
            if (!IsLoggingEnabled)
            {
                return;
            }

            Log(message, ex, LogLevel.Critical);
        }

        /// <summary>
        /// Logs a message with an exception stack to the registered listeners at the specified LogLevel.
        /// </summary>
        /// <param name="message">An accompanying explanation of the error</param>
        /// <param name="ex">The exception to log</param>
        /// <param name="level">The log level to associate with the message</param>
        public static void Log(string message, Exception ex, LogLevel level)
        {
            if (!IsLoggingEnabled)
            {
                return;
            }

            // An exception overload given a null exception writes nothing at all, not even the
            // message.
            if (ex == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(message))
            {
                message = "Exception caught";
            }

            WriteToLog(
                string.Format(
                    CultureInfo.CurrentCulture,
                    "{0}\n{1}",
                    message,
                    BaseException.ExceptionToString(ex)),
                level);
        }

        private static void WriteToLog(string message, LogLevel level)
        {
            // None has no bits set, so it could never match a writer's mask anyway; returning here
            // skips taking the lock.
            if (level == LogLevel.None) 
            {
                return;
            }

            if (message == null)
            {
                return;
            }

            // Writers are invoked while holding the lock, so a writer that registers another
            // writer from another thread will wait until the loop ends.
            lock (RegisteredLogWritersLock)
            {
                // Invoke log writer handlers for matching log level
                foreach (var pair in RegisteredLogWriters)
                {
                    // Example: a message at SqlQueries (4) reaches a writer registered at Public
                    // (7) because 7 & 4 = 4.
                    if ((pair.Value & level) != 0)
                    {
                        pair.Key(message, level);
                    }
                }
            }
        }

        private static void WriteToEventLog(string message, LogLevel level)
        {
            try
            {
                using (var eventLog = new EventLog())
                {
                    eventLog.Source = _eventLogSourceName;

                    EventLogEntryType eventLogEntryType;
                    // Only exact single or named values match; a combined level such as
                    // Critical|Internal (9) falls to the default and is written as a Warning.
                    switch (level)
                    {
                        case LogLevel.Critical:
                            eventLogEntryType = EventLogEntryType.Error;
                            break;
                        case LogLevel.None:
                        case LogLevel.Information:
                        case LogLevel.SqlQueries:
                        case LogLevel.Public:
                        case LogLevel.Internal:
                        case LogLevel.All:
                            eventLogEntryType = EventLogEntryType.Information;
                            break;
                        default:
                            eventLogEntryType = EventLogEntryType.Warning;
                            break;
                    }

                    eventLog.WriteEntry(message, eventLogEntryType);
                }
            }
            catch (Exception)
            {
                ////Cannot throw an exception as it may result in an infinite loop
            }
        }
    }
}
