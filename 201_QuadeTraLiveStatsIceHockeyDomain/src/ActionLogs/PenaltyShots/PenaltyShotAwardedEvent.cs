/*
 * Records that a team was awarded a penalty shot at a game clock in a period, placed right after
 * an existing action. It carries no player, outcome or location; those have their own events in
 * this group.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.PenaltyShots
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class PenaltyShotAwardedEvent : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        public PenaltyShotAwardedEvent()
        {
        }

        /// <summary>
        /// Takes the period id first and the preceding action id second. Swapping these two Guids
        /// still compiles but stores each id in the other's place.
        /// </summary>
        public PenaltyShotAwardedEvent(Guid periodId, Guid previousActionId, TeamId teamId, TimeSpan gameClock)
        {
            PeriodId = periodId;
            TeamId = teamId;
            GameClock = gameClock;
            // The position is always after previousActionId; other orders need the inserted
            // event.
            ActionRelativePosition = new GameActionRelativePosition { GameActionId = previousActionId, Order = RelativeOrder.After };
        }

        [DataMember(Name = "periodId")]
        public Guid PeriodId { get; set; }

        [DataMember(Name = "actionRelativePosition")]
        public GameActionRelativePosition ActionRelativePosition { get; set; }

        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        [DataMember(Name = "gameClock")]
        public TimeSpan GameClock { get; set; }
    }
}
