/*
 * Write-only Json.NET converter for ActionQualifier. A qualifier without a value is written as its
 * serialized name. A qualifier with a value becomes one raw token that joins name and value with a
 * colon. Name and value are each serialized separately with the same serializer, so converters in
 * its settings still apply. Reading throws NotSupportedException.
 */
using System;
using QuadeTra.LiveStats.Football.InVenueFeed.DataContracts.Action;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Football.InVenueFeed.Serialization
{
    public class QualifierJsonConverter : JsonConverter
    {
        private static readonly Type QualifierType = typeof(ActionQualifier);

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // A null value is written as JSON null before the type check, so it never raises the
            // exception below.
            if (value == null)
            {
                writer.WriteNull();
                return;
            }

            if (!(value is ActionQualifier qualifier))
            {
                throw new JsonSerializationException($"Unexpected value when converting qualifier. expected qualifier, got {value}.");
            }

            if (qualifier.Value.HasValue)
            {
                string nameValue;
                using (var stringWriter = new System.IO.StringWriter())
                {
                    serializer.Serialize(stringWriter, qualifier.Name);

                    nameValue = stringWriter.ToString();
                }

                string valueValue;
                using (var stringWriter = new System.IO.StringWriter())
                {
                    serializer.Serialize(stringWriter, qualifier.Value);

                    valueValue = stringWriter.ToString();
                }

                // Example: if the name serializes as "A" and the value as "B", trimming the quote
                // after A and the one before B gives "A:B", which is one JSON string.
                var convertedValue = nameValue.TrimEnd('"') + ":" + valueValue.TrimStart('"');

                writer.WriteRawValue(convertedValue);
            }
            else
            {
                // Without a value, the name is serialized directly and no colon is added.
                serializer.Serialize(writer, qualifier.Name);
            }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == QualifierType;
        }
    }
}
