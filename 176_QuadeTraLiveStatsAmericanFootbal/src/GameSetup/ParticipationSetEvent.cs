/*
 * Records which players took part for one team, as ids of type long under "participatedPlayers",
 * next to the team under "teamId".
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.GameSetup
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class ParticipationSetEvent : AmericanFootballEvent
    {
        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        [DataMember(Name = "participatedPlayers")]
        public long[] ParticipatedPlayers { get; set; }

        public ParticipationSetEvent()
        {
            // Array.Empty returns a shared zero-length array, so the default holds no players
            // without allocating.
            ParticipatedPlayers = Array.Empty<long>();
        }

        public ParticipationSetEvent(TeamId teamId, long[] participatedPlayers)
        {
            TeamId = teamId;
            // The caller's array is kept by reference, not copied, so changing it afterwards
            // changes this event.
            ParticipatedPlayers = participatedPlayers;
        }
    }
}
