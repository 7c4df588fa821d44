/*
 * Maps each message name to its class by scanning assemblies for MessageBase types that carry
 * MessageTypeAttribute. Deserialize reads the "type" property first, looks its value up in that
 * map, and then reads the whole text as the class it found. Serialize writes the attribute's name
 * into the message's Type before writing the message. Both directions therefore use the same
 * names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using QuadeTra.LiveStats.Basketball.TvFeed.DataContracts;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.TvFeed;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace QuadeTra.LiveStats.Basketball.TvFeed.Serialization
{
    /// <summary>
    /// Writes and reads TV feed messages as JSON, enums by name. A message's "type" is the name its
    /// <see cref="MessageTypeAttribute"/> gives; the messages of this assembly are always known, the
    /// given assemblies add more.
    /// </summary>
    public class JsonMessageSerializer : IMessageSerializer
    {
        /// <summary>
        /// Built with the default comparer, so looking up a type name is case-sensitive, even
        /// though the "type" property itself is found in any case.
        /// </summary>
        private readonly Dictionary<string, Type> messageNamesToTypes;
        private readonly JsonSerializerSettings settings = new JsonSerializerSettings();

        public JsonMessageSerializer(params Assembly[] assembliesToScan)
        {
            // Distinct drops an assembly given twice, including this one. Two types with the same
            // message name make ToDictionary throw, so the constructor fails.
            messageNamesToTypes = assembliesToScan
                .Append(typeof(PingMessage).Assembly)
                .Distinct()
                .SelectMany(a => a.DefinedTypes)
                .Where(t => t.GetCustomAttribute<MessageTypeAttribute>() != null && typeof(MessageBase).IsAssignableFrom(t))
                .ToDictionary(t => t.GetCustomAttribute<MessageTypeAttribute>().Type, t => t.AsType());

            settings.Converters.Add(new StringEnumConverter());
        }

        public MessageBase Deserialize(string messageText)
        {
            Guard.ArgumentNotEmpty(messageText, nameof(messageText));

            // The text is parsed twice: once here just to read the name, and once below into the
            // class.
            var messageType = JObject.Parse(messageText).TryGetValue("type", StringComparison.OrdinalIgnoreCase, out var value)
                ? value.Value<string>()
                : null;

            if (string.IsNullOrWhiteSpace(messageType))
                throw new ArgumentException("The message json does not contain a \"type\" definition.", nameof(messageText));

            if (!messageNamesToTypes.TryGetValue(messageType, out var type))
                throw new ArgumentException($"The message json contains an unknown message type: {messageType}", nameof(messageText));

            return (MessageBase)JsonConvert.DeserializeObject(messageText, type, settings);
        }

        public string Serialize(MessageBase message)
        {
            Guard.ArgumentNotNull(message, nameof(message));

            var attribute = message.GetType().GetCustomAttribute<MessageTypeAttribute>();
            if (attribute == null)
                throw new NotSupportedException($"The message: {message.GetType()} is not decorated with {nameof(MessageTypeAttribute)}.");

            // Overwrites whatever Type the caller set, changing the given message object itself.
            message.Type = attribute.Type;
            return JsonConvert.SerializeObject(message, settings);
        }
    }
}
