using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Calculators
{
    public class PatStatisticsCalculator
    {
        /// <summary>
        /// Only extra-point plays are measured; any other play type, or a play with no actions,
        /// yields null rather than an empty array.
        /// </summary>
        public PatStatistics[] Calculate(Play play, GameAction[] playActions)
        {

            if (play.PlayType != PlayType.Try || playActions.Any() == false)
            {
                return null;
            }

            var collection = new List<PatStatistics>();
            PatStatistics pat = null;
            bool turnedOver = false;

            // The snap's kicker is credited on a kick attempt, because the field goal action
            // itself carries no player here.
            PlayerOrTeam snapAction = playActions.OfType<SnapAction>().FirstOrDefault()?.Kicker;

            foreach (GameAction action in playActions)
            {
                if (action is IActionWithTeam withTeam)
                {
                    // Actions whose team is unset are skipped entirely, and so are actions that
                    // carry no team at all.
                    if (withTeam.GetTeam().HasValue == false)
                    {
                        continue;
                    }
                    // An action by the other team closes any open attempt, so a defensive return
                    // can never be credited to the kicking team's record.
                    if (withTeam.GetTeam() != play.TeamId)
                    {
                        AddAndReset(ref pat, collection);
                        turnedOver = false;
                        continue;
                    }
                }
                else
                {
                    continue;
                }

                if (action is FieldGoalAction fieldGoal)
                {
                    InitializeIfNull(ref pat, fieldGoal.TeamId, snapAction);
                    pat.PatType = PatType.Kick;
                    // A blocked kick is recorded as Blocked, and any result other than Blocked or
                    // Made counts as Failed.
                    pat.PatResult = fieldGoal.Result == FieldGoalResult.Blocked ? PatResult.Blocked :
                        fieldGoal.Result == FieldGoalResult.Made ? PatResult.Good : PatResult.Failed;
                    AddAndReset(ref pat, collection);
                    continue;
                }

                if (action is PassAction passAction)
                {
                    InitializeIfNull(ref pat, play.TeamId, passAction.PlayerOrTeam);
                    pat.PatType = PatType.Pass;
                    // A pass, complete or not, leaves the attempt open with its default Failed
                    // result; a following touchdown makes it Good, and a team change or the end
                    // of the loop closes it.
                    continue;
                }

                if (action.Type.In(ActionType.Rush))
                {
                    InitializeIfNull(ref pat, play.TeamId, ((IActionWithPlayer)action).PlayerOrTeam);
                    pat.PatType = PatType.Rush;
                    // This flag marks that a rush took place, so that a later fumble closes the
                    // attempt as a missed two-point try.
                    turnedOver = true;
                    continue;
                }

                // A fumble with no open attempt is ignored. Without a prior rush the attempt stays
                // open, though already marked Fumbled.
                if (action is FumbleAction && pat != null)
                {
                    pat.PatResult = PatResult.Fumbled;
                    if (turnedOver)
                    {
                        AddAndReset(ref pat, collection);
                    }

                    continue;
                }

                if (action is TouchdownAction td)
                {
                    InitializeIfNull(ref pat, play.TeamId, td.PlayerOrTeam);
                    pat.PatResult = PatResult.Good;
                    AddAndReset(ref pat, collection);
                    continue;
                }
            }

            // Flushes an attempt that no closing action ended, such as an incomplete pass.
            AddAndReset(ref pat, collection);

            return collection.ToArray();
        }

        private void AddAndReset(ref PatStatistics pat, ICollection<PatStatistics> collection)
        {
            if (pat == null)
            {
                return;
            }

            collection.Add(pat);
            pat = null;
        }

        /// <summary>
        /// New attempts default to Rush with Failed, so an attempt that only saw a touchdown
        /// still reports Rush.
        /// </summary>
        private void InitializeIfNull(ref PatStatistics pat, TeamId teamId, PlayerOrTeam playerOrTeam)
        {
            if (pat != null)
            {
                return;
            }
            pat = new PatStatistics(teamId, playerOrTeam)
            {
                PatType = PatType.Rush,
                PatResult = PatResult.Failed
            };
        }
    }
}
