/*
 * Converts JSON messages to and from MessageBase subclasses, using lookup tables built once in the
 * constructor by scanning assemblies for types marked with MessageTypeAttribute. Several classes
 * may share one message name, so each class gets a generated JSON schema, and Deserialize picks
 * among them by validating the text. Serialize looks up the runtime class in the reverse table and
 * stamps its name into the message before writing. Both directions share Settings, which writes
 * enums as strings.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;
using QuadeTra.LiveStats.InVenueFeed.Serialization.Validators;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using NJsonSchema;
using NJsonSchema.Generation;
using NJsonSchema.NewtonsoftJson.Generation;
using NJsonSchema.Validation;
using NJsonSchema.Validation.FormatValidators;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace QuadeTra.LiveStats.InVenueFeed.Serialization
{
    public class JsonMessageSerializer : IMessageSerializer
    {
        /// <summary>
        /// Reverse of _messageNamesToClasses, keyed by class, used only by Serialize.
        /// </summary>
        private readonly Dictionary<Type, string> _messageClassesToNames;
        private readonly Dictionary<string, List<JsonTypeSchema>> _messageNamesToClasses;
        protected JsonSerializerSettings Settings { get; } = new JsonSerializerSettings();

        public JsonMessageSerializer(params Assembly[] assembliesToScan)
        {
            // The HashSet keeps an assembly passed twice from being scanned twice, which would
            // repeat its classes and make the ToDictionary below throw on duplicate keys.
            var scanAssemblies = new HashSet<Assembly>(assembliesToScan);
            // The assembly holding PingMessage is always included, so its message classes are
            // registered even when no assemblies are passed.
            var inVenueFeedAssembly = typeof(PingMessage).Assembly;
            if (!scanAssemblies.Contains(inVenueFeedAssembly))
            {
                scanAssemblies.Add(inVenueFeedAssembly);
            }

            _messageNamesToClasses = GetAllMessageTypes(scanAssemblies);
            // Flattens name-to-classes into class-to-name, e.g. name "ping" with classes A and B
            // gives A→"ping" and B→"ping".
            _messageClassesToNames = _messageNamesToClasses
                .SelectMany(x => x.Value
                    .Select(y => new KeyValuePair<Type, string>(y.Type, x.Key)))
                .ToDictionary(x => x.Key, x => x.Value);

            Settings.Converters.Add(new StringEnumConverter());
        }

        public MessageBase Deserialize(string json)
        {
            Guard.ArgumentNotEmpty(json, nameof(json));
            // The "type" property name is matched ignoring case, but its value is then looked up
            // in the dictionary with exact, case-sensitive matching; text that is not a JSON
            // object makes JObject.Parse throw.
            var messageType = GetMessageType(json);
            if (string.IsNullOrWhiteSpace(messageType))
            {
                throw new ArgumentException("The message json does not contain a \"type\" definition.", nameof(json));
            }
            List<JsonTypeSchema> schemas;
            if (!_messageNamesToClasses.TryGetValue(messageType, out schemas))
            {
                throw new ArgumentException($"The message json contains an unknown message type: {messageType}");
            }

            var validator = new JsonSchemaValidator(new IFormatValidator[] { new PreciseDateTimeValidator() });

            object message;
            // With a single candidate no schema validation runs, so the JSON is mapped onto that
            // class as far as Json.NET allows.
            if (schemas.Count == 1)
            {
                message = JsonConvert.DeserializeObject(json, schemas[0].Type, Settings);
            }
            else
            {
                // Candidates are tried in list order and the first with zero validation errors
                // wins; because the schemas permit extra properties, JSON fitting two classes goes
                // to the earlier one.
                var matchingSchema = schemas.FirstOrDefault(x => validator.Validate(json, x.Schema).Count == 0);
                if (matchingSchema == null)
                {
                    throw new ArgumentException($"Could not validate json against any of type schemas: {messageType}");
                }
                message = JsonConvert.DeserializeObject(json, matchingSchema.Type, Settings);
            }

            // Catches a class carrying the attribute that does not derive from MessageBase.
            if (!(message is MessageBase messageBase))
            {
                throw new NotSupportedException($"The message type: {messageType} is not correctly implemented, it does not derive from MessageBase.");
            }

            return messageBase;
        }

        public string Serialize(MessageBase message)
        {
            Guard.ArgumentNotNull(message, nameof(message));
            if (!_messageClassesToNames.TryGetValue(message.GetType(), out string messageName))
            {
                throw new NotSupportedException($"The message: {message.GetType()} is not correctly implemented, it is not registered with this serializer. It is either not in a registered/scanned assembly, or is not decorated with {nameof(MessageTypeAttribute)}.");
            }
            // Overwrites any Type the caller set on the passed message, so the written name always
            // matches the registered one.
            message.Type = messageName;
            return JsonConvert.SerializeObject(message, Settings);
        }

        private static string GetMessageType(string messageJson)
        {
            var obj = JObject.Parse(messageJson);
            if (obj.TryGetValue("type", StringComparison.OrdinalIgnoreCase, out JToken value))
            {
                return value.Value<string>();
            }

            // A missing "type" yields null, which Deserialize rejects with an ArgumentException.
            return null;
        }

        private static Dictionary<string, List<JsonTypeSchema>> GetAllMessageTypes(IEnumerable<Assembly> assembliesToScan)
        {
            // CustomAttributes lists only attributes applied directly to the type, so subclasses
            // of a marked class are not picked up unless they are marked themselves.
            var types = assembliesToScan.SelectMany(a => a.DefinedTypes.Where(t => t.CustomAttributes.Any(ca => ca.AttributeType == typeof(Attributes.MessageTypeAttribute))));

            // String enums here make the schemas describe enum values the same way Settings writes
            // and reads them.
            var serializerSettings = new JsonSerializerSettings
            {
                ContractResolver = new Newtonsoft.Json.Serialization.DefaultContractResolver(),
                Converters = { new StringEnumConverter() }
            };

            return types
                .GroupBy(x => x.GetCustomAttribute<MessageTypeAttribute>().Type)
                .ToDictionary(
                    x => x.Key,
                    x => x.Select(y => new JsonTypeSchema
                    {
                        Type = y.AsType(),
                        Schema = JsonSchema.FromType(y.AsType(),
                            new NewtonsoftJsonSchemaGeneratorSettings
                            {
                                AlwaysAllowAdditionalObjectProperties = true,
                                SerializerSettings = serializerSettings
                            })
                    }).ToList());
        }

        /// <summary>
        /// Pairs one registered class with the schema used to tell it apart from other classes
        /// sharing its message name.
        /// </summary>
        private class JsonTypeSchema
        {
            public Type Type { get; set; }
            public JsonSchema Schema { get; set; }
        }
    }
}
