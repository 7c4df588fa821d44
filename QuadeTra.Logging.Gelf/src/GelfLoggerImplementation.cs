/*
 * Turns log calls into GELF JSON and ships them from a single consumer. Each per-type GelfLogger
 * checks the threshold through IsEnabled and passes entries to Enqueue, which builds the GELF
 * dictionary, serializes it with Newtonsoft.Json and adds the string to a shared blocking queue.
 * StartLogging starts the long-running task that drains that queue over HTTP or UDP, and
 * StopLogging closes the queue and waits briefly for it to empty; entries enqueued before
 * StartLogging wait until the task starts.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace QuadeTra.Logging.Gelf
{
    /// <summary>
    /// Sends log entries as GELF messages to a Graylog input. A host name with an http or https
    /// scheme is posted to over HTTP (basic authentication when a user name is given, path
    /// "/gelf" when the address has none); any other host name gets one UDP datagram per entry.
    /// Entries are queued and sent by one background task, so logging never waits on the network.
    /// </summary>
    public class GelfLoggerImplementation : LoggerImplementationBase
    {
        /// <summary>
        /// Either an absolute http or https URL or a plain host name; which one it is decides the
        /// transport in SendQueuedMessages.
        /// </summary>
        private readonly string hostName;
        /// <summary>
        /// Used as the UDP port, and it also replaces any port given in an HTTP URL.
        /// </summary>
        private readonly int port;
        private readonly string userName;
        private readonly string password;
        private readonly LogLevel level;
        /// <summary>
        /// Called once per entry to add custom fields; each key is sent with a leading underscore.
        /// </summary>
        private readonly Action<IDictionary<string, object>> addFields;
        /// <summary>
        /// Unbounded queue of serialized JSON, written by any logging thread and read only by the
        /// sending task.
        /// </summary>
        private readonly BlockingCollection<string> queue = new BlockingCollection<string>();
        private Task sendingTask;

        public GelfLoggerImplementation(string hostName, int port, string userName, string password, LogLevel level,
            Action<IDictionary<string, object>> addFields = null)
        {
            if (string.IsNullOrWhiteSpace(hostName))
                throw new ArgumentException("A host name is required.", nameof(hostName));

            this.hostName = hostName;
            this.port = port;
            this.userName = userName;
            this.password = password;
            this.level = level;
            this.addFields = addFields;
        }

        public override string Name => "Gelf";

        protected override ILogger CreateLogger(Type type)
        {
            return new GelfLogger(this, type.FullName);
        }

        protected override void StartLogging()
        {
            // LongRunning asks for a dedicated thread, since the consumer blocks for the whole
            // life of the logger.
            sendingTask = Task.Factory.StartNew(SendQueuedMessages, TaskCreationOptions.LongRunning);
        }

        protected override void StopLogging()
        {
            // Entries already queued are still sent, for up to five seconds.
            queue.CompleteAdding();
            // A null task means StartLogging never ran; a Wait that times out does not stop the
            // task.
            sendingTask?.Wait(TimeSpan.FromSeconds(5));
        }

        /// <summary>
        /// Levels are ordered from Error to Debug; the configured level and every more severe one
        /// are sent.
        /// </summary>
        internal bool IsEnabled(LogLevel logLevel) => logLevel <= level;

        internal void Enqueue(LogLevel logLevel, Exception exception, string loggerName, string message)
        {
            var fields = new Dictionary<string, object>();
            addFields?.Invoke(fields);

            var gelf = new Dictionary<string, object>
            {
                ["version"] = "1.1",
                ["host"] = Environment.MachineName,
                ["short_message"] = string.IsNullOrEmpty(message) ? exception?.Message ?? "-" : message,
                ["timestamp"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 1000d,
                ["level"] = ToSyslogLevel(logLevel),
                ["_logger"] = loggerName,
            };
            // The exception's ToString adds its type, message and stack trace after the message.
            if (exception != null)
                gelf["full_message"] = message + Environment.NewLine + exception;
            // Custom fields are written last, so a field named logger overwrites the _logger value
            // set above.
            foreach (var field in fields)
                gelf["_" + field.Key] = field.Value;

            queue.TryAdd(Newtonsoft.Json.JsonConvert.SerializeObject(gelf));
        }

        private static int ToSyslogLevel(LogLevel logLevel)
        {
            // Maps to syslog severities; Debug and any other level become 7.
            switch (logLevel)
            {
                case LogLevel.Error: return 3;
                case LogLevel.Warn: return 4;
                case LogLevel.Notice: return 5;
                case LogLevel.Info: return 6;
                default: return 7;
            }
        }

        private void SendQueuedMessages()
        {
            // A bare host name does not parse as an absolute URI, and other schemes fail the
            // scheme check, so both go over UDP.
            var useHttp = Uri.TryCreate(hostName, UriKind.Absolute, out var uri) &&
                          (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);

            // Only one client is created; the other is null, which using accepts.
            using (var httpClient = useHttp ? CreateHttpClient() : null)
            using (var udpClient = useHttp ? null : new UdpClient())
            {
                // The configured port replaces the URL's port; a root path becomes /gelf and any
                // other path is kept.
                var address = useHttp
                    ? new UriBuilder(uri) { Port = port, Path = uri.AbsolutePath == "/" ? "/gelf" : uri.AbsolutePath }.Uri
                    : null;

                // Blocks until an entry arrives and ends once CompleteAdding was called and the
                // queue is empty, which then disposes both clients.
                foreach (var json in queue.GetConsumingEnumerable())
                {
                    try
                    {
                        var bytes = Encoding.UTF8.GetBytes(json);
                        // The post is waited on synchronously and the response disposed unread, so
                        // a non-success status goes unnoticed.
                        if (useHttp)
                            httpClient.PostAsync(address, new ByteArrayContent(bytes) { Headers = { ContentType = new MediaTypeHeaderValue("application/json") } })
                                .GetAwaiter().GetResult().Dispose();
                        else
                            udpClient.Send(bytes, bytes.Length, hostName, port);
                    }
                    catch (Exception)
                    {
                        // A log server that cannot be reached must not stop the application;
                        // the entry is dropped.
                    }
                }
            }
        }

        private HttpClient CreateHttpClient()
        {
            // The ten-second timeout caps how long one entry can hold up the rest of the queue.
            var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
            if (!string.IsNullOrEmpty(userName))
            {
                var credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(userName + ":" + password));
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", credentials);
            }
            return client;
        }

        private class GelfLogger : LoggerBase
        {
            private readonly GelfLoggerImplementation owner;
            private readonly string loggerName;

            public GelfLogger(GelfLoggerImplementation owner, string loggerName)
            {
                this.owner = owner;
                this.loggerName = loggerName;
            }

            protected override bool IsLevelEnabled(LogLevel logLevel) => owner.IsEnabled(logLevel);

            protected override void InternalLog(LogLevel logLevel, Exception exception, string logMessage)
            {
                // Entries below the threshold are dropped here, before any dictionary is built.
                if (owner.IsEnabled(logLevel))
                    owner.Enqueue(logLevel, exception, loggerName, logMessage);
            }
        }
    }
}
