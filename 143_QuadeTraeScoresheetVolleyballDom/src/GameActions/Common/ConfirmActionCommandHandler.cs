/*
 * Confirms a pending game action and applies its consequences to other aggregates of the same
 * fixture. Execute loads the action, returns if it is missing, then calls Confirm and stores it
 * before dispatching on ActionType. A protest or challenge alters the rally it targets and that
 * rally's point, a sanction may award a point, and a coin toss copies its captains into the game
 * setup. Any other action type is only confirmed. CancelAndDeleteActionCommandHandler undoes these
 * same effects case by case.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Common;
using QuadeTra.eScoresheet.Volleyball.Domain.Extensions;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Challenge;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.CoinToss;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Point;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Protest;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Rally;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Sanction;
using QuadeTra.eScoresheet.Volleyball.Domain.GameSetup;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Challenge;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Protest;
using static QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameRuleset;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Common
{
    public class ConfirmActionCommandHandler : VolleyballCommandHandler<ConfirmActionCommand>
    {
        public ConfirmActionCommandHandler(IVolleyballRepository repository) : base(repository)
        {
        }

        protected override void Execute(ConfirmActionCommand command)
        {
            var action = Repository.GetOrDefault<GameActionAggregate>(command.FixtureId, command.ActionId);

            if (action == null)
                return;

            action.Confirm();

            Repository.Store(action);

            // Each helper reloads the action by id as its concrete type instead of receiving the
            // loaded instance.
            switch (action.ActionType)
            {
                case ActionType.Protest:
                    HandleProtestCase(command);
                    break;

                case ActionType.Challenge:
                    HandleChallengeCase(command);
                    break;

                case ActionType.Sanction:
                    HandleSanctionCase(command);
                    break;

                case ActionType.CoinToss:
                    HandleCoinTossCase(command);
                    break;
            }
        }

        /// <summary>
        /// A protest whose outcome is Resume, or whose target is not a rally, changes nothing
        /// beyond storing the target. ReplayRally disables the rally and its actions under the
        /// protest id, and ReverseDecision reverses the rally's point if there is one.
        /// </summary>
        private void HandleProtestCase(ConfirmActionCommand command)
        {
            var protest = Repository.GetOrDefault<Protest.Protest>(command.FixtureId, command.ActionId);

            var protestedAction =
                Repository.GetOrDefault<GameActionAggregate>(command.FixtureId, protest.ProtestedActionId);

            if (protestedAction == null)
                return;

            Repository.Store(protestedAction);

            if (protestedAction is not Rally.Rally rally || protest.ProtestContainer.ProtestOutcome == ProtestOutcome.Resume)
            {
                return;
            }

            var point = rally.GetPoint(Repository);

            if (protest.ProtestContainer.ProtestOutcome == ProtestOutcome.ReplayRally)
            {
                var changed = rally.DisableRallyAndRallyActions(protest.Id, Repository);
                Repository.Store(changed.ToArray());
            }
            else if (protest.ProtestContainer.ProtestOutcome == ProtestOutcome.ReverseDecision && point != null)
            {
                point.Reverse(protest.Id);
                Repository.Store(point);
            }
        }

        /// <summary>
        /// Applies a confirmed challenge to the challenged rally. The switch takes the first case
        /// whose outcome and guard match. For TeamOne or TeamTwo, a rally with no point gets a new
        /// point for that team and is closed. A disabled rally that has a point is instead
        /// re-enabled and has its point's winner changed. A team outcome on an enabled rally that
        /// already has a point matches no case and stores nothing extra.
        /// </summary>
        private void HandleChallengeCase(ConfirmActionCommand command)
        {
            var challenge = Repository.GetOrDefault<Challenge.Challenge>(command.FixtureId, command.ActionId);

            var challengedAction =
                Repository.GetOrDefault<GameActionAggregate>(command.FixtureId, challenge.ChallengedActionId);

            if(challengedAction is null)
                return;

            Repository.Store(challengedAction);

            var rally = challengedAction.GetChallengedRallyOrDefault(Repository);

            if (rally == null) 
                return;

            // The empty default means an unmatched outcome stores nothing extra.
            IEnumerable<IVolleyballAggregateRoot> changed = Array.Empty<IVolleyballAggregateRoot>();
            var point = rally.GetPoint(Repository);

            switch (challenge.ChallengeContainer.PointOutcome)
            {
                // ReplayPoint applies only while the rally has no point yet.
                case ChallengePointOutcome.ReplayPoint when point is null:
                    changed = rally.DisableRallyAndRallyActions(challenge.Id, Repository);
                    break;
                
                case ChallengePointOutcome.ReverseDecision when point != null:
                    // The Challenge affected the rally and a point was awarded incorrectly.
                    point.Reverse(challenge.Id);
                    changed = new[] { point };
                    break;

                case ChallengePointOutcome.Resume:
                    changed = rally.DisableRallyAndRallyActions(challenge.Id, Repository);
                    break;

                case ChallengePointOutcome.TeamTwo when point is null:
                    // The point carries the challenge id, so deleting the challenge can find it
                    // through GetPointCreatedByActionId and delete it.
                    point = Point.Point.AddPoint(
                        command.FixtureId,
                        rally.Id,
                        TeamId.TeamTwo,
                        challenge.Id);
                    // The rally is closed and stored together with the point it now has.
                    rally.CloseRally();
                    changed = new IVolleyballAggregateRoot[] { point, rally };
                    break;

                case ChallengePointOutcome.TeamOne when point is null:
                    point = Point.Point.AddPoint(
                        command.FixtureId,
                        rally.Id,
                        TeamId.TeamOne,
                        challenge.Id);
                    rally.CloseRally();
                    changed = new IVolleyballAggregateRoot[] { point, rally };
                    break;

                // This case is reached only when the rally already has a point, because the
                // earlier TeamOne case takes a rally without one. A disabled rally, such as one
                // disabled by a confirmed Resume challenge, is re-enabled and its point is given
                // to team one.
                case ChallengePointOutcome.TeamOne when rally.IsDisabled:
                    changed = rally.EnableRallyAndRallyActions(Repository)
                        .Prepend(point)!;
                    // ChangeWinner runs after Prepend, but it modifies the same point instance
                    // that is stored below.
                    point.ChangeWinner(TeamId.TeamOne, challenge.Id);
                    break;

                case ChallengePointOutcome.TeamTwo when rally.IsDisabled:
                    changed = rally.EnableRallyAndRallyActions(Repository)
                        .Prepend(point)!;
                    point.ChangeWinner(TeamId.TeamTwo, challenge.Id);
                    break;
            }

            
            Repository.Store(changed.ToArray());
        }

        /// <summary>
        /// Copies the captain ids recorded at toss time into the game setup. When the ruleset
        /// limits captain selection to the first set, a toss in any other gameset changes nothing;
        /// for example, a toss in gameset 3 returns early.
        /// </summary>
        private void HandleCoinTossCase(ConfirmActionCommand command)
        {
            var coinToss = Repository.GetOrDefault<CoinToss.CoinToss>(command.FixtureId, command.ActionId);

            if (Ruleset.IsCaptainSelectionEnabledForFirstSetOnly && coinToss.GamesetNumber != 1)
                return;

            var gameSetup = Repository.GetStaticAggregate<GameSetup.GameSetup>(command.FixtureId);

            gameSetup.UpdateCaptains(coinToss.TeamOneCaptainId, coinToss.TeamTwoCaptainId);
            Repository.Store(gameSetup);
        }

        /// <summary>
        /// When the sanction yields a scoring team, a point for that team is added with no rally id
        /// and tagged with the sanction id. Deleting the sanction later finds and removes the point
        /// through that id. If there is no scoring team, no point is added.
        /// </summary>
        private void HandleSanctionCase(ConfirmActionCommand command)
        {
            var sanction = Repository.GetOrDefault<Sanction.Sanction>(command.FixtureId, command.ActionId);

            if (sanction == null)
                return;

            var scoringTeamId = sanction.GetScoringTeamIdOrDefault();

            if (scoringTeamId == null)
                return;

            // award point to the scoring team
            var point = Point.Point.AddPoint(
                command.FixtureId,
                null,
                scoringTeamId.Value,
                sanction.Id);

            Repository.Store(point);
        }
    }
}
