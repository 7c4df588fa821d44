/*
 * Event recording a review added to a play, with its position (period, drive, play, preceding
 * action), an optional decision and two texts. It implements the play, drive and game action-added
 * interfaces.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Reviews
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class ReviewAddedEvent : AmericanFootballEvent, IPlayActionAddedEvent, IDriveActionAddedEvent, IGameActionAddedEvent
    {
        [DataMember(Name = "period")] public Period Period { get; set; }

        [DataMember(Name = "driveId")] public Guid DriveId { get; set; }

        [DataMember(Name = "playId")] public Guid PlayId { get; set; }

        [DataMember(Name = "previousActionId")]
        public Guid PreviousActionId { get; set; }

        /// <summary>
        /// Nullable here, so a review can be added without a decision, whereas Decision on
        /// ReviewDecisionSetEvent is not nullable.
        /// </summary>
        [DataMember(Name = "decision")] public ReviewDecision? Decision { get; set; }

        [DataMember(Name = "reason")] public string Reason { get; set; }

        [DataMember(Name = "overturnedPlayByPlayMessage")]
        public string OverturnedPlayByPlayMessage { get; set; }

        /// <summary>
        /// Both strings start empty rather than null when this constructor is used, while the other
        /// constructor stores whatever it is given.
        /// </summary>
        public ReviewAddedEvent()
        {
            Period = new Period();
            Reason = string.Empty;
            OverturnedPlayByPlayMessage = string.Empty;
        }

        public ReviewAddedEvent(Period period, Guid driveId, Guid playId, Guid previousActionId,
            ReviewDecision? decision, string reason, string overturnedPlayByPlayMessage)
        {
            Period = period;
            DriveId = driveId;
            PlayId = playId;
            PreviousActionId = previousActionId;
            Decision = decision;
            Reason = reason;
            OverturnedPlayByPlayMessage = overturnedPlayByPlayMessage;
        }

        /// <summary>
        /// Exposes the inherited AggregateId through IGameActionAddedEvent.
        /// </summary>
        Guid IGameActionAddedEvent.AggregateId => AggregateId;
    }
}
