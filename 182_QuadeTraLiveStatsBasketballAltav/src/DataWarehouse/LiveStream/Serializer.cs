/*
 * Converts live stream messages to and from JSON with Newtonsoft.Json, writing enums as their
 * names. Incoming text is read in two steps. DeserializeEnvelope first takes the inner "message"
 * object, then DeserializeMessage reads its "type" field, maps it through TypeMappings to a
 * concrete class, and deserializes into that class. Outgoing objects are written either minified
 * or indented, by two separately configured serializers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.DataContracts;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream
{
	internal class Serializer
	{
		/// <summary>
		/// Maps wire type names to classes. The dictionary uses the default ordinal, case-sensitive
		/// comparison, so "Action" would not match even though the "type" property name itself is
		/// found ignoring case.
		/// </summary>
		internal static readonly Dictionary<string, Type> TypeMappings = new Dictionary<string, Type>
		{
			{ "error", typeof(ErrorMessage) },
			{ "action", typeof(ActionMessage) },
			{ "setup", typeof(SetupMessage) },
			{ "teams", typeof(SetupTeamsMessage) },
			{ "officials", typeof(SetupOfficialsMessage) },
			{ "latencyrequest", typeof(LatencyRequest) },
			{ "latencyresponse", typeof(LatencyResponse) },
			{ "authenticated", typeof(AuthenticatedMessage) },
			{ "disconnect", typeof(DisconnectMessage) },
			{ "ack", typeof(AckMessage) },
			{ "keepalive", typeof(KeepAliveMessage) }
		};

		/// <summary>
		/// Both serializers get a StringEnumConverter, so enums appear as names rather than numbers
		/// in either format.
		/// </summary>
		private readonly JsonSerializer minifiedJsonSerializer;
		private readonly JsonSerializer formattedJsonSerializer;

		public Serializer()
		{
			minifiedJsonSerializer = new JsonSerializer { Formatting = Formatting.None };
			minifiedJsonSerializer.Converters.Add(new StringEnumConverter());

			formattedJsonSerializer = new JsonSerializer { Formatting = Formatting.Indented };
			formattedJsonSerializer.Converters.Add(new StringEnumConverter());
		}

		/// <summary>
		/// A null object is rejected by the guard. Set formatted to true to get indented output.
		/// </summary>
		public string Serialize(object objectToSerializer, bool formatted = false)
		{
			Guard.ArgumentNotNull(objectToSerializer, nameof(objectToSerializer));

			using (var stringWriter = new StringWriter())
			{
				if (formatted)
				{
					formattedJsonSerializer.Serialize(stringWriter, objectToSerializer);
				}
				else
				{
					minifiedJsonSerializer.Serialize(stringWriter, objectToSerializer);
				}
				return stringWriter.ToString();
			}
		}

		/// <summary>
		/// For {"message":{"type":"ack","messageId":5}}, the inner object is extracted and read as
		/// an AckMessage. A missing "message" property leads to a SerializationException, and
		/// invalid JSON makes JObject.Parse throw.
		/// </summary>
		public MessageBase DeserializeEnvelope(string json)
		{
			Guard.ArgumentNotEmptyOrWhiteSpace(json, nameof(json));

			var messageJson = LookupEnvelopeMessageJson(json);
			if (string.IsNullOrEmpty(messageJson))
			{
				throw new SerializationException($"Payload message empty, json: {json}");
			}

			return DeserializeMessage(messageJson);
		}

		/// <summary>
		/// The JSON is parsed twice: once to find the type, then again to deserialize into that
		/// type. An unknown or missing type throws before the second parse.
		/// </summary>
		public MessageBase DeserializeMessage(string json)
		{
			Guard.ArgumentNotEmptyOrWhiteSpace(json, nameof(json));

			var type = LookupMessageType(json);
			if (type == null)
			{
				throw new SerializationException($"Could not lookup message type, json: {json}");
			}

			using (var stringReader = new StringReader(json))
			{
				// The result is cast to MessageBase, so a mapped class that does not derive from
				// it gives null and throws below.
				var message = minifiedJsonSerializer.Deserialize(stringReader, type) as MessageBase;
				if (message == null)
				{
					throw new SerializationException($"Could not deserialize message, type: {type.Name}, json: {json}");
				}
				return message;
			}
		}

		internal static string LookupEnvelopeMessageJson(string envelopeJson)
		{
			var jobj = JObject.Parse(envelopeJson);
			if (jobj.TryGetValue("message", StringComparison.OrdinalIgnoreCase, out JToken token))
			{
				// Returns the inner object as JSON text, which DeserializeMessage then parses
				// again.
				return token.ToString();
			}

			return null;
		}

		internal static Type LookupMessageType(string messageJson)
		{
			var jobj = JObject.Parse(messageJson);
			if (!jobj.TryGetValue("type", StringComparison.OrdinalIgnoreCase, out JToken token))
			{
				return null;
			}

			var typeString = token.Value<string>();
			// Type names outside the table return null, and DeserializeMessage turns that null
			// into a SerializationException.
			return TypeMappings.TryGetValue(typeString, out Type type) ? type : null;
		}
	}
}
