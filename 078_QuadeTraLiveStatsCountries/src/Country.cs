/*
 * Describes one country by its name and several code sets. The DataMember names give the JSON
 * keys, such as "iso3" for IsoThreeLettersCode. Setters are internal, so code outside this
 * assembly can only read the values.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Countries
{
    [DataContract]
    public sealed class Country
    {
        [DataMember(Name="name")]
        public string Name { get; internal set; }

        [DataMember(Name = "iso2")]
        public string IsoTwoLetterCode { get; internal set; }

        [DataMember(Name = "iso3")]
        public string IsoThreeLettersCode { get; internal set; }

        [DataMember(Name = "itu")]
        public string ItuCode { get; internal set; }

        [DataMember(Name = "ioc")]
        public string IocCode { get; internal set; }

        [DataMember(Name = "fifa")]
        public string FifaCode { get; internal set; }
    }
}
