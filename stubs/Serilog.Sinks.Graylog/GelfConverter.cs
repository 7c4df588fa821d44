// Replacement of the Serilog.Sinks.Graylog package (not served by any registry): turns a Serilog event into
// a GELF 1.1 message (version, host, short_message, full_message, timestamp, level and each event property
// as an additional "_" field).
using System;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Text.Json.Nodes;
using Serilog.Events;

namespace Serilog.Sinks.Graylog.Core
{
    public interface IGelfConverter
    {
        JsonObject GetGelfJson(LogEvent logEvent);
    }

    public class SinkComponentsBuilder
    {
        private readonly GraylogSinkOptions _options;

        public SinkComponentsBuilder(GraylogSinkOptions options)
        {
            _options = options;
        }

        public IGelfConverter MakeGelfConverter() =>
            new GelfConverter(Dns.GetHostName(), _options.JsonSerializerOptions ?? JsonSerializerOptions.Default);
    }

    internal sealed class GelfConverter : IGelfConverter
    {
        private const int ShortMessageMaxLength = 500;

        private readonly string _host;
        private readonly JsonSerializerOptions _serializerOptions;

        public GelfConverter(string host, JsonSerializerOptions serializerOptions)
        {
            _host = host;
            _serializerOptions = serializerOptions;
        }

        public JsonObject GetGelfJson(LogEvent logEvent)
        {
            var message = logEvent.RenderMessage();
            var gelf = new JsonObject
            {
                ["version"] = "1.1",
                ["host"] = _host,
                ["short_message"] = message.Length > ShortMessageMaxLength ? message[..ShortMessageMaxLength] : message,
                ["full_message"] = logEvent.Exception == null ? message : message + Environment.NewLine + logEvent.Exception,
                ["timestamp"] = Math.Round(logEvent.Timestamp.ToUnixTimeMilliseconds() / 1000m, 3),
                ["level"] = SyslogLevel(logEvent.Level)
            };

            foreach (var property in logEvent.Properties)
            {
                // GELF reserves "_id"; the field names must stay plain.
                var name = property.Key == "id" ? "_id_" : "_" + property.Key;
                gelf[name] = ToNode(property.Value);
            }

            if (logEvent.Exception != null)
            {
                gelf["_ExceptionType"] = logEvent.Exception.GetType().FullName;
                gelf["_ExceptionMessage"] = logEvent.Exception.Message;
            }

            return gelf;
        }

        // Additional GELF fields are numbers or strings: numbers stay numbers, anything else is its text.
        private JsonNode ToNode(LogEventPropertyValue value)
        {
            if (value is ScalarValue { Value: not null } scalar && IsNumber(scalar.Value))
            {
                return JsonSerializer.SerializeToNode(scalar.Value, scalar.Value.GetType(), _serializerOptions);
            }

            if (value is ScalarValue { Value: string text })
            {
                return text;
            }

            return value.ToString();
        }

        private static bool IsNumber(object value) =>
            value is byte or sbyte or short or ushort or int or uint or long or ulong or float or double or decimal;

        private static int SyslogLevel(LogEventLevel level) => level switch
        {
            LogEventLevel.Fatal => 2,
            LogEventLevel.Error => 3,
            LogEventLevel.Warning => 4,
            LogEventLevel.Information => 6,
            _ => 7
        };
    }
}
