/*
 * Holds one country record; each property is filled from the JSON key named in its DataMember
 * attribute, not from its property name.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Countries
{    
    [DataContract]
    public class Country
    {
        [DataMember(Name = "name")] 
        public string Name { get; internal set; }

        [DataMember(Name = "ISO3166-1-Alpha-2")] 
        public string TwoLettersIsoCode { get; internal set; }

        [DataMember(Name = "IOC")]
        public string IocCode { get; internal set; }
    }
}
