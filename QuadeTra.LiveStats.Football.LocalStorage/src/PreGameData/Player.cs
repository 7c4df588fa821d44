/*
 * A player's stored pre-match data: the Person fields plus starter, captain and position, each
 * null when the data omits it, and competition statistics.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.LocalStorage.PreGameData
{
    [DataContract]
    public class Player : Person
    {
        [DataMember(Name = "isStarter")] public bool? IsStarter { get; set; }
        [DataMember(Name = "isCaptain")] public bool? IsCaptain { get; set; }
        [DataMember(Name = "playingPosition")] public PlayingPosition? PlayingPosition { get; set; }
        [DataMember(Name = "competitionStatistics")] public Statistics CompetitionStatistics { get; set; }
    }
}
