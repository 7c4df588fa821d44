/*
 * A team's win, loss and draw counts; plain ints, so a missing value reads as zero.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.LocalStorage.PreGameData
{
    [DataContract]
    public class TeamStatistics
    {
        [DataMember(Name = "wins")] public int Wins { get; set; }
        [DataMember(Name = "losses")] public int Losses { get; set; }
        [DataMember(Name = "draws")] public int Draws { get; set; }
    }
}
