/*
 * Inserted participation action with game time and both teams' player id arrays. It derives from
 * GameActionInsertedEventDto rather than GameActionEventDto and sets no defaults.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Participation
{
    [DataContract]
    public sealed class ParticipationInsertedEventDto : GameActionInsertedEventDto
    {
        [DataMember(Name = "gameTime")]
        public required GameActionTimeInfoDto GameTime { get; set; }

        [DataMember(Name = "team1Players")]
        public required long[] Team1Players { get; set; }

        [DataMember(Name = "team2Players")]
        public required long[] Team2Players { get; set; }
    }
}
