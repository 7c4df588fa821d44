// Replacement of the Serilog.Sinks.Graylog package (not served by any registry): WriteTo.Graylog posts each
// event as GELF JSON to http(s)://HostnameOrAddress[:Port]/gelf, with basic authentication when a user name
// is set. Send failures go to Serilog's SelfLog, as a sink's do.
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Debugging;
using Serilog.Events;
using Serilog.Sinks.Graylog;
using Serilog.Sinks.Graylog.Core;

namespace Serilog.Sinks.Graylog
{
    public sealed class GraylogSink : ILogEventSink, IDisposable
    {
        private readonly HttpClient _httpClient = new HttpClient();
        private readonly Uri _endpoint;
        private readonly IGelfConverter _converter;

        /// <summary>
        /// The package chooses UDP, TCP or HTTP by TransportType; this stub never reads
        /// TransportType and always posts over HTTP.
        /// </summary>
        public GraylogSink(GraylogSinkOptions options)
        {
            var builder = new UriBuilder(options.UseSsl ? Uri.UriSchemeHttps : Uri.UriSchemeHttp, options.HostnameOrAddress)
            {
                Path = "gelf"
            };
            if (options.Port.HasValue)
            {
                builder.Port = options.Port.Value;
            }

            _endpoint = builder.Uri;
            _converter = new SinkComponentsBuilder(options).MakeGelfConverter();

            if (!string.IsNullOrEmpty(options.UsernameInHttp))
            {
                var credentials = Encoding.UTF8.GetBytes(options.UsernameInHttp + ":" + options.PasswordInHttp);
                _httpClient.DefaultRequestHeaders.Authorization =
                    new AuthenticationHeaderValue("Basic", Convert.ToBase64String(credentials));
            }
        }

        public void Emit(LogEvent logEvent)
        {
            var content = new StringContent(_converter.GetGelfJson(logEvent).ToJsonString(), Encoding.UTF8, "application/json");
            try
            {
                using var response = _httpClient.Send(new HttpRequestMessage(HttpMethod.Post, _endpoint) { Content = content });
                if (!response.IsSuccessStatusCode)
                {
                    SelfLog.WriteLine("Graylog at {0} answered {1}", _endpoint, (int)response.StatusCode);
                }
            }
            catch (Exception e)
            {
                SelfLog.WriteLine("Graylog at {0} could not be reached: {1}", _endpoint, e);
            }
        }

        public void Dispose() => _httpClient.Dispose();
    }
}

namespace Serilog
{
    public static class LoggerConfigurationGraylogExtensions
    {
        public static LoggerConfiguration Graylog(this LoggerSinkConfiguration loggerSinkConfiguration, GraylogSinkOptions options) =>
            loggerSinkConfiguration.Sink(new GraylogSink(options), options.MinimumLogEventLevel);
    }
}
