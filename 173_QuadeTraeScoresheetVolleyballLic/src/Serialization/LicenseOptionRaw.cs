/*
 * Holds one license option entry as a name paired with a string value.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Licensing.Serialization
{
    [DataContract]
    public class LicenseOptionRaw
    {
        [DataMember(Name = "name")]
        public LicenseOptionName Name { get; set; }

        [DataMember(Name = "value")] public string Value { get; set; }
    }
}
