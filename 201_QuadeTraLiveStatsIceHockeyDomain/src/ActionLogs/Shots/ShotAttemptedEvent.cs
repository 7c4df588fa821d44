/*
 * Records a shot attempt by a team at an ice location during a period, placed in the action log
 * directly after a given earlier action. Callers pass only the preceding action's id, and the
 * constructor builds the relative position from it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Locations;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Shots
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class ShotAttemptedEvent : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        public ShotAttemptedEvent()
        {
        }

        public ShotAttemptedEvent(IceLocation location, Guid periodId, Guid previousActionId,
            TeamId teamId, TimeSpan gameClock)
        {
            Location = location;
            PeriodId = periodId;
            TeamId = teamId;
            GameClock = gameClock;
            // The position is derived rather than passed in: a previousActionId X becomes
            // {GameActionId = X, Order = After}, so this event can never be placed before another
            // action.
            ActionRelativePosition = new GameActionRelativePosition
            {
                GameActionId = previousActionId,
                Order = RelativeOrder.After
            };
        }

        [DataMember(Name = "periodId")]
        public Guid PeriodId { get; set; }

        [DataMember(Name = "actionRelativePosition")]
        public GameActionRelativePosition ActionRelativePosition { get; set; }

        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        [DataMember(Name = "gameClock")]
        public TimeSpan GameClock { get; set; }

        [DataMember(Name = "location")]
        public IceLocation Location { get; set; }
    }
}
