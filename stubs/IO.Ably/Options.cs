// Plain stand-in of the ably.io package (IO.Ably): client options, log sink and token types, with
// the members that QuadeTra.Ably.ConnectionPool and QuadeTra.LiveStats.RemoteData.Ably use.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using IO.Ably.Transport;

namespace IO.Ably
{
    public enum LogLevel
    {
        Debug,
        Warning,
        Error,
        None
    }

    /// <summary>Receives the client's log lines at or above ClientOptions.LogLevel.</summary>
    public interface ILoggerSink
    {
        void LogEvent(LogLevel level, string message);
    }

    /// <summary>The client's logger; the code names it only in a using alias.</summary>
    public interface ILogger
    {
        LogLevel LogLevel { get; set; }
    }

    public class ClientOptions
    {
        public string Key { get; set; }
        public string ClientId { get; set; }
        public bool AutoConnect { get; set; } = true;
        public bool UseTokenAuth { get; set; }
        /// <summary>When true, messages published before the connection is up are sent once it is.</summary>
        public bool QueueMessages { get; set; } = true;
        public LogLevel LogLevel { get; set; } = LogLevel.Warning;
        public ILoggerSink LogHandler { get; set; }
        public string Environment { get; set; }
        public Dictionary<string, object> TransportParams { get; set; } = new Dictionary<string, object>();
        public ITransportFactory TransportFactory { get; set; }
        /// <summary>Called on each connect; returns a TokenDetails or a token string.</summary>
        public Func<TokenParams, Task<object>> AuthCallback { get; set; }
    }

    public class TokenParams
    {
        public string ClientId { get; set; }
        public TimeSpan? Ttl { get; set; }
    }

    public class TokenDetails
    {
        public TokenDetails()
        {
        }

        public TokenDetails(string token)
        {
            Token = token;
        }

        public string Token { get; set; }
        public string ClientId { get; set; }
        public DateTimeOffset Expires { get; set; }
    }
}
