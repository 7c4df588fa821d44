/*
 * Records a timeout called during a period, with its type, clock time and an optional team. The
 * event is placed in the action log directly after a given earlier action.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Timeouts
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class TimeoutCalledEvent : IceHockeyEvent
    {
        [DataMember(Name = "periodId")]
        public Guid PeriodId { get; set; }

        [DataMember(Name = "actionRelativePosition")]
        public GameActionRelativePosition ActionRelativePosition { get; set; }

        [DataMember(Name = "gameClock")]
        public TimeSpan GameClock { get; set; }

        [DataMember(Name = "timeoutType")]
        public TimeoutType TimeoutType { get; set; }

        /// <summary>
        /// Nullable, so a timeout may be recorded without a team.
        /// </summary>
        [DataMember(Name = "teamId")]
        public TeamId? TeamId { get; set; }

        [ExcludeFromCodeCoverage]
        public TimeoutCalledEvent()
        {
        }

        /// <summary>
        /// The constructor builds the position itself, turning previousActionId X into
        /// {GameActionId = X, Order = After}. Unlike in PlayerSubstitutedEvent the id is not
        /// nullable here, so a position is always created.
        /// </summary>
        public TimeoutCalledEvent(Guid periodId, Guid previousActionId, TimeSpan gameClock, TimeoutType timeoutType, TeamId? teamId)
        {
            PeriodId = periodId;
            GameClock = gameClock;
            TimeoutType = timeoutType;
            TeamId = teamId;
            ActionRelativePosition = new GameActionRelativePosition
            {
                GameActionId = previousActionId,
                Order = RelativeOrder.After
            };
        }
    }
}
