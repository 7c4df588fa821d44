/*
 * Edit of the players taking part, listing each team's player ids at a given game time.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Participation
{
    [DataContract]
    public sealed class ParticipationEditedEventDto : GameActionEventDto
    {
        /// <summary>
        /// The new() and [] defaults are replaced whenever this type is built in C#, because
        /// required members must appear in the object initializer.
        /// </summary>
        [DataMember(Name = "gameTime")]
        public required GameActionTimeInfoDto GameTime { get; set; } = new();

        [DataMember(Name = "team1Players")]
        public required long[] Team1Players { get; set; } = [];

        [DataMember(Name = "team2Players")]
        public required long[] Team2Players { get; set; }
    }
}
