/*
 * Records that a delayed penalty was called for a team at a given game clock in a period, placed
 * directly after an existing action. Each member is a named data member under the IceHockey.Events
 * contract namespace, so the serialized form carries the names in the DataMember attributes, not
 * the property names.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Penalties
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class DelayedPenaltyCalledEvent : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        public DelayedPenaltyCalledEvent()
        {
        }

        /// <summary>
        /// Unlike the inserted event, this takes no position from the caller, only the id of the
        /// action it follows, and it carries no user flag.
        /// </summary>
        public DelayedPenaltyCalledEvent(Guid periodId, Guid previousActionId, TimeSpan gameClock,
            TeamId teamId)
        {
            PeriodId = periodId;
            GameClock = gameClock;
            TeamId = teamId;
            // The position is always after previousActionId, so a delayed penalty called here
            // always follows that action.
            ActionRelativePosition = new GameActionRelativePosition {GameActionId = previousActionId, Order = RelativeOrder.After};
        }

        [DataMember(Name = "periodId")]
        public Guid PeriodId { get; set; }

        [DataMember(Name = "actionRelativePosition")]
        public GameActionRelativePosition ActionRelativePosition { get; set; }

        [DataMember(Name = "gameClock")]
        public TimeSpan GameClock { get; set; }

        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }
    }
}
