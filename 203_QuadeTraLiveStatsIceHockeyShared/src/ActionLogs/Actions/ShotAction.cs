/*
 * Records one shot by a team, with its location, shooter, optional blocker and outcome. The
 * shots-on-goal delta and the saved flag both come from the outcome. The participants are the
 * shooter and the blocker, and the action counts as finished once enough fields are set.
 */
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Locations;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces;
using System;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions
{
    public class ShotAction : GameAction, IParticipationGameAction, ISavingGameAction, IShootingGameAction
    {
        public ShotAction(Guid id, IceLocation location, Guid periodId, TimeSpan gameClock, TeamId teamId, int periodSequenceNumber, int periodNumber, PeriodType periodType, int actionNumber, TeamId leftTeamId)
            : base (id, ActionType.Shot, periodId, gameClock, periodSequenceNumber, periodNumber, periodType, actionNumber)
        {
            Location = location;
            TeamId = teamId;
            LeftTeamId = leftTeamId;
        }

        public TeamId TeamId { get; set; }
        public TeamId LeftTeamId { get; set; }

        public Guid? PlayerId { get; set; }
        public Guid? BlockedByPlayerId { get; set; }

        public ShotOutcome? Outcome { get; set; }
        public IceLocation Location { get; set; }

        /// <summary>
        /// Only a saved shot counts, as one for TeamId, and every other outcome or no outcome gives
        /// Score.Zero.
        /// </summary>
        public Score ShotsOnGoalDelta =>
            Outcome == ShotOutcome.Saved ? new Score(1, TeamId) : Score.Zero;

        public bool IsSaved => Outcome == ShotOutcome.Saved;

        /// <summary>
        /// The ?: binds after the &amp;&amp;s. With a location, a shooter and a Blocked outcome,
        /// the blocker must be set; otherwise any outcome is enough, even without a location.
        /// </summary>
        public override bool IsWorkflowFinished =>
            !(Location == null) && PlayerId.HasValue && Outcome == ShotOutcome.Blocked
                ? BlockedByPlayerId.HasValue
                : Outcome.HasValue;

        /// <summary>
        /// Yields the shooter and then the blocker, skipping any that are unset, so the result
        /// holds zero to two ids.
        /// </summary>
        public IEnumerable<Guid> ParticipatingPlayerIds
        {
            get
            {
                if (PlayerId.HasValue)
                {
                    yield return PlayerId.Value;
                }

                if (BlockedByPlayerId.HasValue)
                {
                    yield return BlockedByPlayerId.Value;
                }
            }
        }
    }
}
