/*
 * Cancels a game action and undoes what its confirmation did to related aggregates. Execute loads
 * the action by fixture and id and returns quietly if it is absent, then dispatches on the
 * concrete type. Sanctions, protests and challenges get their own undo logic, a rally deletes
 * itself with its rally actions, and any other action is only marked deleted. Each undo path
 * reverses a matching branch of ConfirmActionCommandHandler: it re-enables rallies that
 * confirmation disabled, calls Reverse again on a reversed point, or removes points and winner
 * changes the action created. Every aggregate that is touched is passed to Repository.Store.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Common;
using QuadeTra.eScoresheet.Volleyball.Domain.Extensions;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Challenge;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Point;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Protest;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Rally;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Sanction;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Challenge;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Protest;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Common
{
    public class CancelAndDeleteActionCommandHandler : VolleyballCommandHandler<CancelAndDeleteActionCommand>
    {
        public CancelAndDeleteActionCommandHandler(IVolleyballRepository repository) : base(repository)
        {
        }

        protected override void Execute(CancelAndDeleteActionCommand command)
        {
            var action = Repository.GetOrDefault<GameActionAggregate>(command.FixtureId, command.ActionId);

            if (action == null)
                return;

            switch (action)
            {
                case Sanction.Sanction sanction:
                    DeleteSanction(command, sanction);
                    break;
                case Protest.Protest protest:
                    DeleteProtest(command, protest);
                    break;
                case Challenge.Challenge challenge:
                    DeleteChallenge(command, challenge);
                    break;
                case Rally.Rally rally:
                    // DeleteRallyAndRallyActions returns the aggregates it changed, and all of
                    // them are stored in one call.
                    var changed = rally.DeleteRallyAndRallyActions(Repository);
                    Repository.Store(changed.ToArray());
                    break;
                default:
                    action.Delete();
                    Repository.Store(action);
                    break;
            }
        }

        /// <summary>
        /// Deleting a protest undoes its confirmed outcome on a protested rally. ReplayRally
        /// re-enables the rally and its actions, which confirmation disabled, and ReverseDecision
        /// calls Reverse on the rally's point once more with the protest id. With any other
        /// outcome, or when the protested action is not a rally, only the protest is marked
        /// deleted.
        /// </summary>
        private void DeleteProtest(CancelAndDeleteActionCommand command, Protest.Protest protest)
        {
            protest.Delete();

            Repository.Store(protest);

            var protestedAction =
                Repository.GetOrDefault<GameActionAggregate>(command.FixtureId, protest.ProtestedActionId);

            if (protestedAction == null)
                return;

            // The protested action is stored even when neither outcome below applies to it.
            Repository.Store(protestedAction);

            if (protestedAction is Rally.Rally rally && (protest.ProtestContainer.ProtestOutcome == ProtestOutcome.ReplayRally || protest.ProtestContainer.ProtestOutcome == ProtestOutcome.ReverseDecision))
            {
                var point = rally.GetPoint(Repository);

                if (protest.ProtestContainer.ProtestOutcome == ProtestOutcome.ReplayRally)
                {
                    var changed = rally.EnableRallyAndRallyActions(Repository);
                    Repository.Store(changed.ToArray());
                }
                else if (protest.ProtestContainer.ProtestOutcome == ProtestOutcome.ReverseDecision && point != null)
                {
                    point.Reverse(protest.Id);
                    Repository.Store(point);
                }
            }
        }

        /// <summary>
        /// Deleting a challenge reverts the change its confirmation made to the challenged rally.
        /// The branch is chosen by the challenge's point outcome and by whether the rally currently
        /// has a point. Cases are tried in order, and any combination that matches none leaves only
        /// the challenge itself changed. For example, ReplayPoint with no point re-enables the
        /// rally, and ReverseDecision with a point reverses that point back.
        /// </summary>
        private void DeleteChallenge(CancelAndDeleteActionCommand command, Challenge.Challenge challenge)
        {
            challenge.Delete();

            Repository.Store(challenge);

            var challengedAction =
                Repository.GetOrDefault<GameActionAggregate>(command.FixtureId, challenge.ChallengedActionId);

            if(challengedAction == null)
                return;
            
            Repository.Store(challengedAction);

            // The challenged action may be a rally or another challenge, and this resolves the
            // rally behind it. With no rally there is nothing further to revert.
            var rally = challengedAction.GetChallengedRallyOrDefault(Repository);

            if (rally == null)
                return;

            // The empty default lets an unmatched outcome reach the final Store with nothing
            // extra.
            IEnumerable<IVolleyballAggregateRoot> changed = Array.Empty<IVolleyballAggregateRoot>();
            var point = rally.GetPoint(Repository);

            switch (challenge.ChallengeContainer.PointOutcome)
            {
                case ChallengePointOutcome.ReplayPoint when point == null:
                    changed = rally.EnableRallyAndRallyActions(Repository);
                    break;
                case ChallengePointOutcome.ReverseDecision when point != null:
                    // The Challenge affected the rally and a point was awarded incorrectly.
                    point.Reverse(challenge.Id);
                    changed = new[] { point };
                    break;
                case ChallengePointOutcome.TeamOne when point != null:
                case ChallengePointOutcome.TeamTwo when point != null:
                    if (challengedAction is Challenge.Challenge challengedChallenge &&
                        challengedChallenge.ChallengeContainer?.PointOutcome ==
                        ChallengePointOutcome.Resume)
                    {
                        // in this scenario we have a "Challenge that Challenges a Challenge". The rally stays
                        // disabled, only the winner change made by this challenge is removed.
                        changed = rally.DisableRallyAndRallyActions(challengedAction.Id, Repository)
                            .Append(point)!;
                        // The point is already in the lazy sequence by reference, so this change
                        // is included when the sequence is materialized below.
                        point.DeleteChangedWinner(challenge.Id);
                        break;
                    }
                    
                    // A point awarded by this challenge is deleted outright when confirming
                    // the challenge created it; otherwise only its winner change is removed.
                    var createdPoint = Repository.GetPointCreatedByActionId(command.FixtureId, challenge.Id);
                    if (createdPoint != null)
                    {
                        createdPoint.Delete();
                        changed = new[] { createdPoint };
                        break;
                    }

                    point.DeleteChangedWinner(challenge.Id);
                    changed = new[] { point };
                    break;
                // Resume matches whether or not a point exists, and it reverts the disable that
                // confirming a Resume challenge applied.
                case ChallengePointOutcome.Resume:
                    // enable/revert the entire rally
                    changed = rally.EnableRallyAndRallyActions(Repository);
                    break;
            }

            Repository.Store(changed.ToArray());
        }

        /// <summary>
        /// Deleting a sanction also deletes the point its confirmation awarded, found by the
        /// sanction id, and stores both together. It then follows LinkedSanctionId and deletes each
        /// linked sanction in turn. For example, if A links to B and B links to C, all three are
        /// deleted, and the loop stops at the first sanction with no link.
        /// </summary>
        private void DeleteSanction(CancelAndDeleteActionCommand command, Sanction.Sanction sanction)
        {
            sanction.Delete();

            var point = Repository.GetPointCreatedByActionId(command.FixtureId, sanction.Id);

            if (point != null)
            {
                point.Delete();
                Repository.Store(point, sanction);
            }
            else
            {
                Repository.Store(sanction);
            }

            // if there's a recursive sanction, delete all of those too
            while (sanction.LinkedSanctionId != null)
            {
                var newSanction = Repository.Get<Sanction.Sanction>(command.FixtureId, sanction.LinkedSanctionId.Value);

                newSanction.Delete();

                Repository.Store(newSanction);

                // Advancing to the linked sanction makes the loop test that sanction's own link
                // next.
                sanction = newSanction;
            }
        }
    }
}
