// Replacement of the Vibrant.InfluxDB.Client package (not served by any registry): the members that
// QuadeTra.LiveStats.Instrumentation.InfluxDB calls. Rows are written in InfluxDB line protocol by an
// HTTP POST to <server>/write?db=<database>; the server stamps the points with its own time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Vibrant.InfluxDB.Client.Rows;

namespace Vibrant.InfluxDB.Client
{
    public class InfluxClient : IDisposable
    {
        private readonly Uri endpoint;

        private readonly HttpClient httpClient = new HttpClient();

        public InfluxClient(Uri endpoint, string username, string password)
        {
            this.endpoint = endpoint;
            if (username != null)
            {
                var credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(username + ":" + password));
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", credentials);
            }
        }

        public async Task WriteAsync(string db, string measurementName, IEnumerable<DynamicInfluxRow> rows)
        {
            var body = string.Join("\n", rows.Select(row => ToLine(measurementName, row)));
            var uri = new Uri(endpoint, "write?db=" + Uri.EscapeDataString(db));
            using (var content = new StringContent(body, new UTF8Encoding(false), "text/plain"))
            using (var response = await httpClient.PostAsync(uri, content).ConfigureAwait(false))
            {
                if (!response.IsSuccessStatusCode)
                {
                    var error = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    throw new InfluxException($"InfluxDB write failed ({(int)response.StatusCode}): {error}");
                }
            }
        }

        /// <summary>
        /// One point: measurement[,tag=value...] field=value[,field=value...]. Null or empty tag values and
        /// null field values are left out, as InfluxDB takes neither.
        /// </summary>
        private static string ToLine(string measurementName, DynamicInfluxRow row)
        {
            var line = new StringBuilder(Escape(measurementName, ", "));
            foreach (var tag in row.Tags.Where(t => !string.IsNullOrEmpty(t.Value)))
            {
                line.Append(',').Append(Escape(tag.Key, ",= ")).Append('=').Append(Escape(tag.Value, ",= "));
            }
            // No timestamp follows the fields, whereas the package appends a row's Timestamp when
            // one is set.
            line.Append(' ');
            line.Append(string.Join(",", row.Fields.Where(f => f.Value != null)
                .Select(f => Escape(f.Key, ",= ") + "=" + FieldValue(f.Value))));
            return line.ToString();
        }

        private static string FieldValue(object value)
        {
            switch (value)
            {
                case bool b:
                    return b ? "true" : "false";
                case sbyte _: case byte _: case short _: case ushort _: case int _: case uint _: case long _:
                    return Convert.ToString(value, CultureInfo.InvariantCulture) + "i";
                case float f:
                    return f.ToString("R", CultureInfo.InvariantCulture);
                case double d:
                    return d.ToString("R", CultureInfo.InvariantCulture);
                case decimal m:
                    return m.ToString(CultureInfo.InvariantCulture);
                default:
                    var text = Convert.ToString(value, CultureInfo.InvariantCulture);
                    return "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
            }
        }

        private static string Escape(string text, string special)
        {
            var escaped = new StringBuilder(text.Length);
            foreach (var c in text)
            {
                if (special.IndexOf(c) >= 0)
                {
                    escaped.Append('\\');
                }
                escaped.Append(c);
            }
            return escaped.ToString();
        }

        public void Dispose()
        {
            httpClient.Dispose();
        }
    }

    public class InfluxException : Exception
    {
        public InfluxException(string message) : base(message)
        {
        }
    }
}
