/*
 * Records, as a serializable event with no data of its own, that injured players were confirmed,
 * and exposes the base event's members through IGameProceedEvent.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Injury
{
    [DataContract]
    public class InjuredPlayersConfirmedEvent : VolleyballEvent, IGameProceedEvent
    {
        public InjuredPlayersConfirmedEvent() : base()
        {
        }

        /// <summary>
        /// Reads and writes go straight to the base event, so both views hold one value.
        /// </summary>
        DateTime IGameProceedEvent.UtcEventTime { get => base.UtcEventTime; set => base.UtcEventTime = value; }
        int IGameProceedEvent.SequenceNo { get => base.SequenceNo; set => base.SequenceNo = value; }
        EventMetadata IGameProceedEvent.Metadata { get => base.Metadata; set => base.Metadata = value; }
    }
}
