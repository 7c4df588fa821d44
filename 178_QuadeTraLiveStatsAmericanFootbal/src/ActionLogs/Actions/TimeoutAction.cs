/*
 * Records a timeout on a drive, not tied to any play, with its type and optional team.
 */
using System;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions
{
    public class TimeoutAction : GameAction, IActionWithTeam
    {
        public override ActionType Type => ActionType.Timeout;

        public TeamId? TeamId { get; set; }

        public TimeoutType TimeoutType { get; set; }

        public TimeoutAction(Guid id, Guid driveId, TeamId? teamId, TimeoutType timeoutType) : base(id, driveId)
        {
            // A two-minute warning never keeps a team: the given teamId is dropped, and TeamId
            // stays null.
            if (timeoutType != TimeoutType.TwoMinuteWarning)
                TeamId = teamId;
            TimeoutType = timeoutType;
        }

        public TeamId? GetTeam()
        {
            return TeamId;
        }
    }
}
