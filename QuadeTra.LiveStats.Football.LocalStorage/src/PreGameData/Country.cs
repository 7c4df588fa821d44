/*
 * Country in pre-game data, given by its name, its two-letter code and its IOC code, all plain
 * strings.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.LocalStorage.PreGameData
{
    [DataContract]
    public class Country
    {
        [DataMember(Name = "twoLetterCode")] public string TwoLetterCode { get; set; }
        [DataMember(Name = "iocCode")] public string IocCode { get; set; }
        [DataMember(Name = "name")] public string Name { get; set; }
    }
}
