// Replacement of the Serilog.Sinks.Graylog package (not served by any registry): the options that
// LiveStats sets. Only the HTTP transport is there: GELF JSON is posted to http(s)://host:port/gelf.
using System.Text.Json;
using Serilog.Events;
using Serilog.Sinks.Graylog.Core.Transport;

namespace Serilog.Sinks.Graylog
{
    public class GraylogSinkOptions
    {
        public string HostnameOrAddress { get; set; }

        public int? Port { get; set; }

        public string UsernameInHttp { get; set; }

        public string PasswordInHttp { get; set; }

        public TransportType TransportType { get; set; } = TransportType.Http;

        public bool UseSsl { get; set; }

        public LogEventLevel MinimumLogEventLevel { get; set; } = LogEventLevel.Verbose;

        public JsonSerializerOptions JsonSerializerOptions { get; set; }
    }
}

namespace Serilog.Sinks.Graylog.Core.Transport
{
    public enum TransportType
    {
        Http
    }
}
