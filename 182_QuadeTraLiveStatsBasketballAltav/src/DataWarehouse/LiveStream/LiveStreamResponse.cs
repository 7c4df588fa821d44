/*
 * Builds a result from a raw live stream HTTP reply, an exception, or nothing. The raw text is
 * split into CRLF lines, and every line is tried both as an HTTP status line and as a message
 * envelope. The status defaults to OK when no status line is present. Each envelope is turned into
 * a MessageBase by Serializer.DeserializeEnvelope, whose exceptions propagate out of the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream
{
	internal class LiveStreamResponse
	{
		public LiveStreamResponse()
		{
			ResponseCode = HttpStatusCode.OK;
			Messages = new List<MessageBase>();
		}

		public LiveStreamResponse(Exception ex) 
			: this()
		{
			Error = ex;
		}

		public LiveStreamResponse(string responseString, Serializer serializer)
			: this()
		{
			if (!string.IsNullOrEmpty(responseString))
			{
				// Splits on CRLF only, dropping empty lines. A bare LF does not split lines.
				var responseLines = responseString.Split(new[] {"\r\n"}, StringSplitOptions.RemoveEmptyEntries);
				foreach (var responseLine in responseLines)
				{
					ParseHttpResponse(responseLine);
					ParseMessagesResponse(responseLine, serializer);
				}
			}
		}

		/// <summary>
		/// Success needs three things at once: no exception, an OK status, and no ErrorMessage
		/// among the parsed messages.
		/// </summary>
		public bool IsSuccess => Error == null && ResponseCode == HttpStatusCode.OK && Messages.All(m => !(m is ErrorMessage));

		public Exception Error { get; }
		public HttpStatusCode ResponseCode { get; private set; }
		public List<MessageBase> Messages { get; set; }

		private void ParseHttpResponse(string responseLine)
		{
			if (responseLine.StartsWith("http", StringComparison.OrdinalIgnoreCase))
			{
				var splits = responseLine.Split(' ');
				// For "HTTP/1.1 404 Not Found", splits[1] is "404", which Enum.TryParse reads as
				// NotFound. An unparsable token keeps the earlier code, and a later status line
				// overwrites an earlier one.
				if (splits.Length >= 2 && Enum.TryParse(splits[1], out HttpStatusCode responseCode))
				{
					ResponseCode = responseCode;
				}
			}
		}

		private void ParseMessagesResponse(string responseLine, Serializer serializer)
		{
			var sanitizedResponseLine = responseLine.Trim();
			// Only lines that start with a "message" property, ignoring case and after trimming,
			// are treated as envelopes. All other lines are ignored.
			if (sanitizedResponseLine.StartsWith("{\"message\":", StringComparison.OrdinalIgnoreCase))
			{
				Messages.Add(serializer.DeserializeEnvelope(sanitizedResponseLine));
			}
		}
	}
}
