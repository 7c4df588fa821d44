/*
 * Records the start of a video review during a period at a clock time, placed in the action log
 * directly after a given earlier action.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.VideoReviews
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class VideoReviewStartedEvent : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        public VideoReviewStartedEvent()
        {
        }

        /// <summary>
        /// The first parameter is the previous action id and the second is the period id, the
        /// reverse of TimeoutCalledEvent's order. The position is built as {GameActionId =
        /// previousActionId, Order = After}.
        /// </summary>
        public VideoReviewStartedEvent(Guid previousActionId, Guid periodId, TimeSpan gameClock)
        {
            PeriodId = periodId;
            GameClock = gameClock;
            ActionRelativePosition = new GameActionRelativePosition
            {
                GameActionId = previousActionId,
                Order = RelativeOrder.After
            };
        }

        [DataMember(Name = "periodId")]
        public Guid PeriodId { get; set; }

        [DataMember(Name = "gameClock")]
        public TimeSpan GameClock { get; set; }

        [DataMember(Name = "actionRelativePosition")]
        public GameActionRelativePosition ActionRelativePosition { get; set; }
    }
}
