/*
 * Event carrying the full player arrays for both teams. It derives from AmericanFootballEvent and
 * serializes in the shared AmericanFootball.Events namespace.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.GameSetup
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class TeamPlayersUpdatedEvent : AmericanFootballEvent
    {
        [DataMember(Name = "teamOnePlayers")]
        public Player[] TeamOnePlayers { get; set; }

        [DataMember(Name = "teamTwoPlayers")]
        public Player[] TeamTwoPlayers { get; set; }

        /// <summary>
        /// Starts both arrays empty instead of null, so code that reads a newly constructed event
        /// can iterate them without null checks.
        /// </summary>
        public TeamPlayersUpdatedEvent()
        {
            TeamOnePlayers = Array.Empty<Player>();
            TeamTwoPlayers = Array.Empty<Player>();
        }

        public TeamPlayersUpdatedEvent(Player[] teamOnePlayers, Player[] teamTwoPlayers)
        {
            TeamOnePlayers = teamOnePlayers;
            TeamTwoPlayers = teamTwoPlayers;
        }
    }
}
