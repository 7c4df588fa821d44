/*
 * Event recording the outcome chosen for a game action's video review. Unlike the cancellation
 * event, its outcome is not nullable.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.Common
{
    [DataContract(
        Namespace = "IceHockey.Events"
    )]
    public class GameActionVideoReviewOutcomeSetEvent : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        public GameActionVideoReviewOutcomeSetEvent()
        {
        }

        public GameActionVideoReviewOutcomeSetEvent(VideoReviewOutcome videoReviewOutcome)
        {
            VideoReviewOutcome = videoReviewOutcome;
        }

        /// <summary>
        /// Non-nullable, so an event built with the parameterless constructor carries the enum's
        /// default value rather than no outcome.
        /// </summary>
        [DataMember(Name = "videoReviewOutcome")]
        public VideoReviewOutcome VideoReviewOutcome { get; set; }
    }
}
