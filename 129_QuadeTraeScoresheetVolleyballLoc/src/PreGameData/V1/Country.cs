/*
 * V1 country record holding a two-letter code, an IOC code and a display name, all as plain
 * strings.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V1;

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
