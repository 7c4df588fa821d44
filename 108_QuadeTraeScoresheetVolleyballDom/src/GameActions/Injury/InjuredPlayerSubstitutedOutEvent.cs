/*
 * Records, as a serializable event, that an injured player was substituted out, carrying the
 * SubstitutionPlayer data, and exposes the base event's time, sequence number and metadata through
 * IGameProceedEvent.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Substitution;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Injury
{
    [DataContract]
    public class InjuredPlayerSubstitutedOutEvent : VolleyballEvent, IGameProceedEvent
    {
        [DataMember(Name = "substitutionPlayer")]
        public SubstitutionPlayer SubstitutionPlayer { get; set; }

        /// <summary>
        /// Leaves SubstitutionPlayer null until it is set.
        /// </summary>
        public InjuredPlayerSubstitutedOutEvent() : base()
        {
        }

        public InjuredPlayerSubstitutedOutEvent(SubstitutionPlayer substitutionPlayer) : base()
        {
            SubstitutionPlayer = substitutionPlayer;
        }

        /// <summary>
        /// These explicit implementations keep no separate state: each reads and writes the
        /// matching base member.
        /// </summary>
        DateTime IGameProceedEvent.UtcEventTime { get => base.UtcEventTime; set => base.UtcEventTime = value; }
        int IGameProceedEvent.SequenceNo { get => base.SequenceNo; set => base.SequenceNo = value; }
        EventMetadata IGameProceedEvent.Metadata { get => base.Metadata; set => base.Metadata = value; }
    }
}
