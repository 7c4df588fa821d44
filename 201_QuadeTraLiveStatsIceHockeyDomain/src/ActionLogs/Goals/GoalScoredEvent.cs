/*
 * Records a goal for a team in a period, with the clock reading and an ice location, placed
 * directly after an existing game action. It is built the same way as the called face-off: the
 * caller supplies only the preceding action's id.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Locations;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Goals
{
    [DataContract(Namespace = EventConstants.EventNamespace)]
    public class GoalScoredEvent : IceHockeyEvent
    {
        [DataMember(Name = "periodId")]
        public Guid PeriodId { get; set; }

        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        [DataMember(Name = "gameClock")]
        public TimeSpan GameClock { get; set; }

        [DataMember(Name = "actionRelativePosition")]
        public GameActionRelativePosition ActionRelativePosition { get; set; }

        [DataMember(Name = "location")]
        public IceLocation Location { get; set; }

        [ExcludeFromCodeCoverage]
        public GoalScoredEvent()
        {
        }

        public GoalScoredEvent(IceLocation location, Guid periodId, TeamId teamId, Guid previousActionId, TimeSpan gameClock)

        {
            Location = location;
            PeriodId = periodId;
            TeamId = teamId;
            GameClock = gameClock;
            // Wrapping previousActionId with RelativeOrder.After anchors the goal right after that
            // action. Any other position has to be set through ActionRelativePosition directly.
            ActionRelativePosition = new GameActionRelativePosition
            {
                GameActionId = previousActionId,
                Order = RelativeOrder.After
            };
        }
    }
}
