/*
 * Records, as a serializable event, that an injury was added in a given game set, and exposes the
 * base event's time, sequence number and metadata through IGameProceedEvent.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Injury
{
    [DataContract]
    public class InjuryAddedEvent : VolleyballEvent, IGameProceedEvent
    {
        [DataMember(Name = "gamesetNumber")]
        public int GamesetNumber { get; set; }

        /// <summary>
        /// Leaves GamesetNumber at 0 until it is set.
        /// </summary>
        public InjuryAddedEvent() : base()
        {
        }

        public InjuryAddedEvent(int gamesetNumber) : base()
        {
            GamesetNumber = gamesetNumber;
        }

        /// <summary>
        /// Each interface member forwards to the base member rather than keeping a separate copy.
        /// </summary>
        DateTime IGameProceedEvent.UtcEventTime { get => base.UtcEventTime; set => base.UtcEventTime = value; }
        int IGameProceedEvent.SequenceNo { get => base.SequenceNo; set => base.SequenceNo = value; }
        EventMetadata IGameProceedEvent.Metadata { get => base.Metadata; set => base.Metadata = value; }
    }
}
