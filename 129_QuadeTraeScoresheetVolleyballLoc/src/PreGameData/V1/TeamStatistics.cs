/*
 * Win and loss counts for a team, both plain integers starting at zero.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V1;

[DataContract]
public class TeamStatistics
{
    [DataMember(Name = "wins")]
    public int Wins { get; set; }

    [DataMember(Name = "losses")]
    public int Losses { get; set; }
}
