/*
 * One team's on-pitch player ids and its optional active goalkeeper, both nullable on the wire.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models
{
    [DataContract]
    public class TeamPlayersOnPitch
    {
        [DataMember(Name = "playersOnPitch")]
        public int[] PlayersOnPitch { get; set; }

        [DataMember(Name = "activeGoalKeeper")]
        public int? ActiveGoalKeeper { get; set; }
    }
}
