/*
 * Records a timeout in a set: the team that took it, if any, its type and subtype, and an optional
 * duration, count and confirmation time.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging
{
    public class TimeoutAction : GameAction
    {
        public override ActionType Type => ActionType.Timeout;


        /// <summary>
        /// Nullable, so a timeout need not belong to either team.
        /// </summary>
        [DataMember(Name = "teamId")]
        public TeamId? TeamId { get; set; }

        [DataMember(Name = "timeoutType")]
        public TimeoutType TimeoutType { get; set; }

        [DataMember(Name = "timeoutSubtype")]
        public TimeoutSubtype TimeoutSubtype { get; set; }

        [DataMember(Name = "duration")]
        public int? Duration { get; set; }

        [DataMember(Name = "count")]
        public int? Count { get; set; }

        [DataMember(Name = "confirmTime")]
        public DateTime? ConfirmTime { get; set; }

        public TimeoutAction(Guid id, int gamesetNumber, DateTime time)
            : base(id, gamesetNumber, time)
        {
        }
    }
}
