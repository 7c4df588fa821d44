/*
 * Converts live-stream messages to and from JSON. Outgoing objects are written with enums as
 * names. Incoming text is either an envelope whose "message" property holds the payload, or the
 * payload itself, whose "type" property picks the concrete MessageBase subtype from a fixed table.
 * Each lookup or deserialization failure is reported as a SerializationException, apart from
 * malformed JSON, which JObject.Parse rejects with its own exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace QuadeTra.LiveStats.DataWarehouse.LiveStream
{
    internal sealed class Serializer : ISerializer
    {
        /// <summary>
        /// Maps the "type" value to a message class. Lookup uses the dictionary's default
        /// case-sensitive comparer, so "Error" would not match "error".
        /// </summary>
        private static readonly Dictionary<string, Type> _typeMappings = new Dictionary<string, Type>
        {
            { "error", typeof(ErrorMessage) },
            { "latencyrequest", typeof(LatencyRequest) },
            { "latencyresponse", typeof(LatencyResponse) },
            { "authenticated", typeof(AuthenticatedMessage) },
            { "disconnect", typeof(DisconnectMessage) },
            { "ack", typeof(AckMessage) },
            { "keepalive", typeof(KeepAliveMessage) }
        };
        /// <summary>
        /// No formatting is set, so Serialize writes the JSON on one line.
        /// </summary>
        private readonly JsonSerializer _minifiedJsonSerializer;

        public Serializer()
        {
            _minifiedJsonSerializer = new JsonSerializer();
            _minifiedJsonSerializer.Converters.Add(new StringEnumConverter());
        }

        public string Serialize(object objectToSerializer)
        {
            Guard.ArgumentNotNull(objectToSerializer, nameof(objectToSerializer));

            using (var textWriter = new StringWriter())
            {
                _minifiedJsonSerializer.Serialize(textWriter, objectToSerializer);
                return textWriter.ToString();
            }
        }

        public MessageBase DeserializeEnvelope(string json)
        {
            Guard.ArgumentNotEmptyOrWhiteSpace(json, nameof(json));

            // The envelope is parsed here only to pull out the payload; the payload is then parsed
            // again for its type and once more for the final deserialization.
            var payloadContent = LookupEnvelopeMessageJson(json);

            if (string.IsNullOrEmpty(payloadContent))
            {
                throw new SerializationException("Payload message empty, json: " + json);
            }

            var message = DeserializeMessage(payloadContent);
            return message;
        }

        public MessageBase DeserializeMessage(string json)
        {
            Guard.ArgumentNotEmptyOrWhiteSpace(json, nameof(json));

            var messageType = LookupMessageType(json);

            if (messageType == null)
            {
                throw new SerializationException("Could not lookup message type, json: " + json);
            }

            using (var reader = new StringReader(json))
            {
                var message = _minifiedJsonSerializer.Deserialize(reader, messageType) as MessageBase;

                if (message == null)
                {
                    throw new SerializationException("Could not deserialize message, type: " + messageType.Name + ", json: " + json);
                }

                return message;
            }
        }

        private static string LookupEnvelopeMessageJson(string envelopeJson)
        {
            var token = JObject.Parse(envelopeJson);
            // Re-serializes the value of the "message" property to JSON text, so it can be fed
            // back into DeserializeMessage. A missing property gives null, which the caller turns
            // into an exception.
            if (token.TryGetValue("message", StringComparison.OrdinalIgnoreCase, out var result))
            {
                return result.ToString();
            }

            return null;
        }

        /// <summary>
        /// The "type" property name is matched ignoring case, but its value must match a table key
        /// exactly. A missing property or an unknown value yields null, which DeserializeMessage
        /// turns into a SerializationException.
        /// </summary>
        private static Type LookupMessageType(string messageJson)
        {
            var token = JObject.Parse(messageJson);

            if (!token.TryGetValue("type", StringComparison.OrdinalIgnoreCase, out var jtoken))
            {
                return null;
            }

            var messageType = jtoken.Value<string>();

            if (_typeMappings.TryGetValue(messageType, out var type))
            {
                return type;
            }

            return null;
        }
    }
}
