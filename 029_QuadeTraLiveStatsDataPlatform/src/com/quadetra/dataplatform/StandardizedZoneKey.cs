// Avro record of the standardized zone key (the message key of standardized data platform
// messages), in the form the Avro code generator gives: the schema, the fields, and the Get/Put
// that Avro's specific reader and writer call.
using Avro;
using Avro.Specific;

namespace com.quadetra.dataplatform
{
    public partial class StandardizedZoneKey : ISpecificRecord
    {
        public static Schema _SCHEMA = Schema.Parse(
            "{\"type\":\"record\",\"name\":\"StandardizedZoneKey\",\"namespace\":\"com.quadetra.dataplatform\",\"fields\":[" +
            "{\"name\":\"sourceId\",\"type\":\"string\"},{\"name\":\"sportId\",\"type\":\"string\"},{\"name\":\"fixtureId\",\"type\":\"string\"}]}");

        public virtual Schema Schema => _SCHEMA;

        public string sourceId { get; set; }

        public string sportId { get; set; }

        public string fixtureId { get; set; }

        public virtual object Get(int fieldPos)
        {
            switch (fieldPos)
            {
                case 0: return sourceId;
                case 1: return sportId;
                case 2: return fixtureId;
                default: throw new AvroRuntimeException("Bad index " + fieldPos + " in Get()");
            }
        }

        public virtual void Put(int fieldPos, object fieldValue)
        {
            switch (fieldPos)
            {
                case 0: sourceId = (string)fieldValue; break;
                case 1: sportId = (string)fieldValue; break;
                case 2: fixtureId = (string)fieldValue; break;
                default: throw new AvroRuntimeException("Bad index " + fieldPos + " in Put()");
            }
        }
    }
}
