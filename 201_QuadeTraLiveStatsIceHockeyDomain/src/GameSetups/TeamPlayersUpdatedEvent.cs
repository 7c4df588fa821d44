/*
 * Event carrying the player rosters of both teams as arrays of Player.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.GameSetups
{
    [DataContract(
        Namespace = "IceHockey.Events"
    )]
    public class TeamPlayersUpdatedEvent : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        public TeamPlayersUpdatedEvent()
        {
        }

        /// <summary>
        /// Both arrays are stored as passed, without copying. A null array for either team stays
        /// null in the event, and team one always comes first.
        /// </summary>
        public TeamPlayersUpdatedEvent(Player[] teamOnePlayers, Player[] teamTwoPlayers)
        {
            TeamOnePlayers = teamOnePlayers;
            TeamTwoPlayers = teamTwoPlayers;
        }

        [DataMember(Name = "teamOnePlayers")] public Player[] TeamOnePlayers { get; set; }
        [DataMember(Name = "teamTwoPlayers")] public Player[] TeamTwoPlayers { get; set; }
    }
}
