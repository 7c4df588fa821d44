/*
 * Data contract for a country, given by a two-letter code, an IOC code and a name, all as strings.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData
{
    [DataContract]
    public class Country
    {
        [DataMember(Name = "twoLetterCode")]
        public string TwoLetterCode { get; set; }

        [DataMember(Name = "iocCode")]
        public string IocCode { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }
    }
}
