/*
 * V2 win and loss counts, unchanged from V1, both starting at zero.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2;

[DataContract]
public class TeamStatistics
{
    [DataMember(Name = "wins")]
    public int Wins { get; set; }

    [DataMember(Name = "losses")]
    public int Losses { get; set; }
}
