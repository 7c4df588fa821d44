/*
 * Turns a raw live-stream reply into a status code, a list of decoded messages or a captured
 * exception. The text constructor offers each CRLF-separated line to both parsers, so a status
 * line sets the code and a message-envelope line is decoded by the serializer. IsSuccess requires
 * no exception, status OK and no ErrorMessage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;

namespace QuadeTra.LiveStats.DataWarehouse.LiveStream
{
    internal sealed class LiveStreamResponse
    {
        private LiveStreamResponse()
        {
            ResponseCode = HttpStatusCode.OK;
            Messages = new List<MessageBase>();
        }

        public LiveStreamResponse(Exception ex) : this()
        {
            Error = ex;
        }

        public LiveStreamResponse(string responseString, ISerializer serializer)
            : this()
        {
            // Null or empty text keeps the defaults of status OK and no messages, so it reads as a
            // success.
            if (string.IsNullOrEmpty(responseString))
            {
                return;
            }

            var responseLines = responseString.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var responseLine in responseLines)
            {
                ParseHttpResponse(responseLine);
                ParseMessagesResponse(responseLine, serializer);
            }
        }

        public bool IsSuccess =>
            Error == null &&
            ResponseCode == HttpStatusCode.OK &&
            Messages.All(m => !(m is ErrorMessage));

        public Exception Error { get; }

        public HttpStatusCode ResponseCode { get; private set; }

        public List<MessageBase> Messages { get; set; }

        private void ParseHttpResponse(string responseLine)
        {
            if (!responseLine.StartsWith("http", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            var tokens = responseLine.Split(' ');
            if (tokens.Length < 2)
            {
                return;
            }

            // Enum.TryParse accepts numeric text, so "HTTP/1.1 401 Unauthorized" sets
            // Unauthorized. If there are several status lines, the last one wins.
            if (Enum.TryParse(tokens[1], out HttpStatusCode m))
            {
                ResponseCode = m;
            }
        }

        private void ParseMessagesResponse(string responseLine, ISerializer serializer)
        {
            var trimmedResponseLine = responseLine.Trim();
            // Prefix matching ignores case but not spacing. Serializer exceptions are not caught
            // here and leave the constructor.
            if (trimmedResponseLine.StartsWith("{\"message\":", StringComparison.OrdinalIgnoreCase))
            {
                Messages.Add(serializer.DeserializeEnvelope(trimmedResponseLine));
            }
        }
    }
}
