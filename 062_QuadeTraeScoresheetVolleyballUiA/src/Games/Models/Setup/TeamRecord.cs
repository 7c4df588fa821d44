/*
 * Win and loss counts for a team, used for overall and conference records.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup;

[DataContract]
public class TeamRecord
{
    [DataMember(Name = "wins")]
    public int Wins { get; set; }

    [DataMember(Name = "losses")]
    public int Losses { get; set; }
}
