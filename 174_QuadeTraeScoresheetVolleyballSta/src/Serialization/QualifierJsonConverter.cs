/*
 * Converts a Qualifier to and from one JSON string of the form "name" or "name:value". The writer
 * builds that string by serializing Name and Value separately and joining them. The reader splits
 * the string back apart, and it parses the name part as an ActionQualifierName by wrapping it in
 * quotes.
 */
using System;

using DataContracts = QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.DataContracts;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Serialization
{
    public class QualifierJsonConverter : Newtonsoft.Json.JsonConverter
    {
        private static readonly Type QualifierType = typeof(DataContracts.Qualifier);

        #region JsonConverter's methods

        public override void WriteJson(
          Newtonsoft.Json.JsonWriter writer, object value, Newtonsoft.Json.JsonSerializer serializer)
        {
            if (value == null)
            {
                // A null qualifier is written as JSON null, not as an empty string.
                writer.WriteNull();
                return;
            }

            var qualifier = value as DataContracts.Qualifier;
            if (qualifier == null)
            {
                throw new Newtonsoft.Json.JsonSerializationException(
                    string.Format(
                        "Unexpected value when converting qualifier. expected qualifier, got {0}.", value));
            }

            // With no value, or only whitespace, the output is just the serialized name, so
            // reading it back gives a null Value.
            if (string.IsNullOrWhiteSpace(qualifier.Value))
            {
                serializer.Serialize(writer, qualifier.Name);
            }
            else
            {
                string name;
                using (var nameJson = new System.IO.StringWriter())
                {
                    serializer.Serialize(nameJson, qualifier.Name);
                    name = nameJson.ToString();
                }

                string value1;
                using (var valueJson = new System.IO.StringWriter())
                {
                    serializer.Serialize(valueJson, qualifier.Value);
                    value1 = valueJson.ToString();
                }

                // Dropping the closing quote of the name and the opening quote of the value joins
                // them into one JSON string. For example, a name that serializes to "x" with Value
                // "left" is written as "x:left".
                var result = $"{name.TrimEnd('\"')}:{value1.TrimStart('\"')}";
                writer.WriteRawValue(result);
            }
        }

        public override object ReadJson(
         Newtonsoft.Json.JsonReader reader, Type objectType, object existingValue,
         Newtonsoft.Json.JsonSerializer serializer)
        {
            bool isNullable = IsNullableType(objectType);

            if (reader.TokenType == Newtonsoft.Json.JsonToken.Null)
            {
                // A null token is rejected only for non-nullable value types; reference and
                // Nullable<T> targets get null.
                if (!isNullable && objectType.IsValueType)
                {
                    throw new Newtonsoft.Json.JsonSerializationException("Cannot convert null value to Qualifier.");
                }

                return null;
            }

            if (reader.TokenType != Newtonsoft.Json.JsonToken.String)
            {
                throw new Newtonsoft.Json.JsonSerializationException(
                    string.Format("Unexpected token parsing type. Expected String, got {0}.", reader.TokenType));
            }

            // An empty or whitespace string yields null only for a nullable target; otherwise
            // parsing goes on with the empty text.
            if (reader.Value == null || (string.IsNullOrWhiteSpace(reader.Value.ToString()) && isNullable))
            {
                return null;
            }

            var values = reader.Value.ToString().Split(',');

            // Nullable<Qualifier> is unwrapped first, so it passes this type check.
            var effectiveType = isNullable ? Nullable.GetUnderlyingType(objectType) : objectType;
            if (effectiveType != typeof(DataContracts.Qualifier))
            {
                return null;
            }

            foreach (var value in values)
            {
                // With no colon, the whole text is the name and Value is null. Otherwise only the
                // text between the first and second colon becomes Value.
                var parts = value.Split(':');
                if (parts.Length == 1)
                {
                    return new DataContracts.Qualifier(
                        Newtonsoft.Json.JsonConvert.DeserializeObject<DataContracts.ActionQualifierName>(
                            MakeJson(parts[0])),
                        null);
                }

                return new DataContracts.Qualifier(
                    Newtonsoft.Json.JsonConvert.DeserializeObject<DataContracts.ActionQualifierName>(
                        MakeJson(parts[0])),
                    parts[1]);
            }

            return null;
        }

        /// <summary>
        /// The quotes let JsonConvert read the bare name as a JSON string when it parses the enum.
        /// </summary>
        private static string MakeJson(string qualifier)
        {
            return $"\"{qualifier}\"";
        }

        #endregion

        /// <summary>
        /// Only the exact Qualifier type is claimed, not Nullable&lt;Qualifier&gt; or derived
        /// types.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return objectType == QualifierType;
        }

        /// <summary>
        /// Throws on a null type. Returns true only for a constructed Nullable&lt;T&gt;.
        /// </summary>
        public static bool IsNullableType(Type t)
        {
            if (t == null)
            {
                throw new ArgumentNullException();
            }

            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Nullable<>);
        }
    }
}
