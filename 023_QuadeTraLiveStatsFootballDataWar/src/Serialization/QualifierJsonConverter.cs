/*
 * Converts a Qualifier to and from a single JSON string of the form name or name:value. Writing
 * serializes Name and Value separately with the caller's serializer, strips the quotes that meet
 * between them and joins them with a colon. Reading splits the string on commas and colons and
 * rebuilds a Qualifier from the first part only, parsing the name with default JsonConvert
 * settings. CanConvert accepts only Qualifier, the type whose attribute binds this converter.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts;

namespace QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Serialization
{
    public class QualifierJsonConverter : JsonConverter
    {
        private static readonly Type QualifierType = typeof(Qualifier);

        /// <summary>
        /// Null is written as JSON null, a Qualifier without a Value as its serialized Name alone,
        /// and any other object throws JsonSerializationException.
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }

            var qualifierObject = value as Qualifier;
            if (qualifierObject != null)
            {
                if (qualifierObject.Value != null)
                {
                    string nameSerialized;
                    string valueSerialized;
                    using (var nameStringWriter = new StringWriter())
                    {
                        serializer.Serialize(nameStringWriter, qualifierObject.Name);
                        nameSerialized = nameStringWriter.ToString();
                    }
                    using (var valueStringWriter = new StringWriter())
                    {
                        serializer.Serialize(valueStringWriter, qualifierObject.Value);
                        valueSerialized = valueStringWriter.ToString();
                    }
                    // The name loses its closing quote and the value its opening one. For example,
                    // a quoted n and a quoted leftfoot become the single quoted string n:leftfoot,
                    // which WriteRawValue emits with no further escaping.
                    var serialized = nameSerialized.TrimEnd('\"') + ":" + valueSerialized.TrimStart('\"');
                    writer.WriteRawValue(serialized);
                }
                else
                {
                    serializer.Serialize(writer, qualifierObject.Name);
                }
            }
            else
            {
                throw new JsonSerializationException($"Unexpected value when converting qualifier. expected qualifier, got {value}.");
            }
        }

        /// <summary>
        /// A JSON null gives null unless objectType is a non-nullable value type, in which case it
        /// throws. Any token other than a string also throws.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var allowNulls = IsNullableType(objectType);
            if (reader.TokenType == JsonToken.Null)
            {
                if (!allowNulls && objectType.IsValueType)
                    throw new JsonSerializationException("Cannot convert null value to Qualifier.");

                return null;
            }

            if (reader.TokenType != JsonToken.String)
            {
                throw new JsonSerializationException($"Unexpected token parsing time. Expected String, got {reader.TokenType}.");
            }

            // && binds tighter than ||, so a null value always returns null, but an empty string
            // does so only when objectType is Nullable<T>. For Qualifier itself, an empty string
            // goes on to be parsed.
            if (reader.Value == null || string.IsNullOrEmpty(reader.Value.ToString()) && allowNulls)
                return null; // we allow nulls and the qualifier doesn't exist.
            var propertiesStrings = reader.Value.ToString().Split(',');

            // Any target other than Qualifier, once Nullable<T> is unwrapped, gives null rather
            // than an exception.
            var t = IsNullableType(objectType) ? Nullable.GetUnderlyingType(objectType) : objectType;
            if (t != typeof(Qualifier))
            {
                return null;
            }

            // The loop returns on its first pass, so only the first comma-separated part is used.
            // For example, n:leftfoot,m yields name n with value leftfoot, and text after a second
            // colon is dropped, so n:a:b keeps only a.
            foreach (var p in propertiesStrings)
            {
                string[] temp = p.Split(':');
                if (temp.Length == 1)
                {
                    // Parsed with default JsonConvert settings rather than the serializer passed
                    // in, so converters registered on that serializer don't apply to the name.
                    var name = JsonConvert.DeserializeObject<ActionQualifierName>(MakeJson(temp[0]));
                    return new Qualifier(name);
                }

                return new Qualifier(JsonConvert.DeserializeObject<ActionQualifierName>(MakeJson(temp[0])), temp[1]);
            }

            return null;
        }

        /// <summary>
        /// Wraps the text in quotes without escaping it, so it can be read as a JSON string token.
        /// </summary>
        private string MakeJson(string qualifier)
        {
            return "\"" + qualifier + "\"";
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == QualifierType;
        }

        /// <summary>
        /// Returns true only for Nullable&lt;T&gt;, such as int?; a reference type like Qualifier
        /// gives false. A null type throws ArgumentNullException.
        /// </summary>
        public static bool IsNullableType(Type t)
        {
            if (t == null)
                throw new ArgumentNullException();
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Nullable<>);
        }
    }
}
