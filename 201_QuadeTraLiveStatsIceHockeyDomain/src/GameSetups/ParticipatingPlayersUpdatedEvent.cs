/*
 * Event recording which players take part in the game, as two arrays of player ids, one per team.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.GameSetups
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class ParticipatingPlayersUpdatedEvent : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        public ParticipatingPlayersUpdatedEvent() { }

        /// <summary>
        /// The arrays are stored as passed, not copied, so the caller and the event share them.
        /// Null or empty arrays are accepted unchanged.
        /// </summary>
        public ParticipatingPlayersUpdatedEvent(
            Guid[] teamOneParticipatingPlayerIds,
            Guid[] teamTwoParticipatingPlayerIds
        )
        {
            TeamOneParticipatingPlayerIds = teamOneParticipatingPlayerIds;
            TeamTwoParticipatingPlayerIds = teamTwoParticipatingPlayerIds;
        }

        [DataMember(Name = "teamOneParticipatingPlayerIds")]
        public Guid[] TeamOneParticipatingPlayerIds { get; set;  }

        [DataMember(Name = "teamTwoParticipatingPlayerIds")]
        public Guid[] TeamTwoParticipatingPlayerIds { get; set; }
    }
}
