/*
 * One name and value pair of an obsolete license. Allow treats the option as granted only when
 * Value is "yes".
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Licensing.Contracts.Obsoletes
{
    [DataContract]
    public sealed class LicenseOption
    {
        [DataMember(Name = "name")]
        public LicenseOptionName Name { get; set; }

        [DataMember(Name = "value")]
        public string? Value { get; set; }
    }


}
