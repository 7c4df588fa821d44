/*
 * Win and loss counts for a team, used for both its competition and conference records.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData
{
    [DataContract]
    public class TeamStatistics
    {
        [DataMember(Name = "wins")]
        public int Wins { get; set; }

        [DataMember(Name = "losses")]
        public int Losses { get; set; }
    }
}
