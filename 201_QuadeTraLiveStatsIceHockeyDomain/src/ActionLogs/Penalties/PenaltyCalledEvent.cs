/*
 * Records a penalty being called at a game clock and ice location within a period. When a previous
 * action is given, the penalty is placed after it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Locations;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Penalties
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class PenaltyCalledEvent : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        public PenaltyCalledEvent()
        {
        }

        public PenaltyCalledEvent(Guid periodId, Guid? previousActionId, TimeSpan gameClock, IceLocation location)
        {
            PeriodId = periodId;
            GameClock = gameClock;
            Location = location;
            // A null previousActionId gives a null position. Otherwise an id P becomes
            // {GameActionId = P, Order = After}, the same shape that FoulServeStartedEvent builds.
            ActionRelativePosition = previousActionId == null
                ? null
                : new GameActionRelativePosition
                {
                    GameActionId = previousActionId.Value,
                    Order = RelativeOrder.After
                };
        }

        [DataMember(Name = "periodId")]
        public Guid PeriodId { get; set; }

        [DataMember(Name = "actionRelativePosition")]
        public GameActionRelativePosition ActionRelativePosition { get; set; }

        [DataMember(Name = "gameClock")]
        public TimeSpan GameClock { get; set; }

        [DataMember(Name = "location")]
        public IceLocation Location { get; set; }
    }
}
