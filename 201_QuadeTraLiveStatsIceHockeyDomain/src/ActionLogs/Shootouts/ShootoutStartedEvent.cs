/*
 * Records the start of a shootout at a game clock in a period, placed directly after an existing
 * action. It takes no team, and the type and rounds are set by other events in this group.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Shootouts
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class ShootoutStartedEvent : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        public ShootoutStartedEvent()
        {
        }

        /// <summary>
        /// Builds the position before setting the period and clock. The order makes no difference,
        /// since each assignment is independent.
        /// </summary>
        public ShootoutStartedEvent(Guid periodId, Guid previousActionId, TimeSpan gameClock)
        {
            // The position is always after previousActionId. For example, an id A gives a
            // position of "after A".
            ActionRelativePosition = new GameActionRelativePosition { GameActionId = previousActionId, Order = RelativeOrder.After };
            PeriodId = periodId;
            GameClock = gameClock;
        }

        [DataMember(Name = "periodId")]
        public Guid PeriodId { get; set; }

        [DataMember(Name = "actionRelativePosition")]
        public GameActionRelativePosition ActionRelativePosition { get; set; }

        [DataMember(Name = "gameClock")]
        public TimeSpan GameClock { get; set; }
    }
}
