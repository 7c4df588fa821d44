using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Calculators
{
    /// <summary>
    /// Turns a kick play's logged actions into per-player return statistics. Subclasses decide
    /// which plays qualify.
    /// </summary>
    abstract class KickReturnStatisticsCalculatorBase
    {
        /// <summary>
        /// Walks the play's actions: each return by the receiving team starts a player return at
        /// its yard line, the next action with a yard line ends it there, and a touchdown by the
        /// receiving team ends it in the kicking team's end zone. Returns of a blocked punt are not
        /// kick returns and are left out.
        /// </summary>
        internal virtual KickReturnStatistics[] Calculate(Play play, GameAction[] playActions, FieldRules fieldRules)
        {
            var context = new CalculationContext(play.TeamId.GetOppositeTeam());
            foreach (var action in playActions)
            {
                switch (action)
                {
                    case PuntAction puntAction when puntAction.Blocked:
                        context.IsBlockedPunt = true;
                        break;
                    case ReturnAction returnAction when returnAction.TeamId == context.ReturningTeam:
                        context.FinishCurrentReturn(returnAction.YardLine);
                        context.IsBlockedPuntReturn = context.IsBlockedPunt;
                        if (!context.IsBlockedPuntReturn)
                        {
                            context.StartReturn(new PlayerReturn(returnAction.TeamId, returnAction.PlayerOrTeam, returnAction.YardLine, returnAction.Id)
                            {
                                NoAttempt = returnAction.NoReturn
                            });
                        }
                        break;
                    case TouchdownAction touchdownAction when touchdownAction.TeamId == context.ReturningTeam:
                        context.FinishCurrentReturnWithTouchdown(new YardLine(touchdownAction.EndZone));
                        break;
                    case IActionWithYardLine actionWithYardLine:
                        context.FinishCurrentReturn(actionWithYardLine.YardLine);
                        break;
                }
            }

            return FormatKickReturns(context.ReturningTeam, context.PlayerReturns.ToArray(), fieldRules);
        }

        private KickReturnStatistics[] FormatKickReturns(TeamId returningTeamId, PlayerReturn[] playerReturns, FieldRules fieldRules)
        {
            if (playerReturns.Length == 0)
            {
                return Array.Empty<KickReturnStatistics>();
            }

            var kickReturnStatistics = new List<KickReturnStatistics>();
            foreach (var playerReturn in playerReturns)
            {
                // A return missing either end yard line has no distance and is dropped.
                var distance = playerReturn.GetDistance(fieldRules);
                if (distance != null)
                {
                    kickReturnStatistics.Add(new KickReturnStatistics(returningTeamId,
                        playerReturn.PlayerOrTeam, playerReturn.GameActionId, distance.Value,
                        playerReturn.WasTouchdown, playerReturn.NoAttempt));
                }
            }

            // When every return is marked as no attempt, the first one is counted as an attempt.
            if (kickReturnStatistics.Any() == true && kickReturnStatistics.All(x => x.NoAttempt))
            {
                // At least one attempt is always reported whenever any return is kept.
                kickReturnStatistics.First().NoAttempt = false;
            }

            return kickReturnStatistics.ToArray();
        }

        /// <summary>
        /// The calculation context for the calculator.
        /// </summary>
        class CalculationContext
        {
            public TeamId ReturningTeam { get; }
            public PlayerReturn CurrentReturn { get; private set; }
            public List<PlayerReturn> PlayerReturns { get; } = new List<PlayerReturn>();

            public bool IsBlockedPunt { get; set; } = false;

            public bool IsBlockedPuntReturn { get; set; } = false;

            public CalculationContext(TeamId returningTeam)
            {
                ReturningTeam = returningTeam;
            }

            /// <summary>
            /// Starts the given return as the current return.
            /// </summary>
            /// <param name="playerReturn">The playerReturn to start.</param>
            public void StartReturn(PlayerReturn playerReturn)
            {
                // This replaces any return in progress without finishing it, so that return is
                // lost.
                CurrentReturn = playerReturn;
            }

            /// <summary>
            /// Finishes the current return if one exists with the given end yard line.
            /// </summary>
            /// <param name="endYardLine">The end yard line of the playerReturn.</param>
            public void FinishCurrentReturn(YardLine endYardLine)
            {
                if (CurrentReturn == null)
                {
                    return;
                }

                // The end line is set before the filter, which needs both ends to compare them.
                CurrentReturn.To = endYardLine;
                if (ShouldAddReturn(CurrentReturn))
                {
                    PlayerReturns.Add(CurrentReturn);
                }

                CurrentReturn = null;
            }

            /// <summary>
            /// Finishes the current playerReturn with a touchdown if one exists.
            /// </summary>
            /// <param name="endYardLine">The end yard line of the playerReturn.</param>
            public void FinishCurrentReturnWithTouchdown(YardLine endYardLine)
            {
                if (CurrentReturn == null)
                {
                    return;
                }

                // The touchdown flag must be set before finishing, or a no-gain no-attempt
                // touchdown would be filtered out.
                CurrentReturn.WasTouchdown = true;
                FinishCurrentReturn(endYardLine);
            }

            private static bool ShouldAddReturn(PlayerReturn playerReturn)
            {
                // A no-attempt return that gained no ground and wasn't a touchdown is not added to statistics
                return !playerReturn.NoAttempt || playerReturn.From != playerReturn.To || playerReturn.WasTouchdown;
            }
        }

        /// <summary>
        /// A playerReturn on a kickoff or punt
        /// </summary>
        class PlayerReturn
        {
            private TeamId teamId;
            public Guid GameActionId { get; private set; }
            public PlayerOrTeam PlayerOrTeam { get; }
            public YardLine From { get; set; }
            public YardLine To { get; set; }
            public bool NoAttempt { get; set; }
            public bool WasTouchdown { get; set; }

            public int? GetDistance(FieldRules fieldRules)
            {
                if (From is null || To is null)
                {
                    return null;
                }

                // Distance is measured relative to the team passed to the constructor.
                return To.GetYardDistance(From, teamId, fieldRules);
            }

            public PlayerReturn(TeamId teamId, PlayerOrTeam playerOrTeam, YardLine from, Guid gameActionId)
            {
                this.teamId = teamId;
                PlayerOrTeam = playerOrTeam;
                From = from;
                GameActionId = gameActionId;
            }

            internal void UpdateGameActionId(Guid actionId)
            {
                GameActionId = actionId;
            }
        }
    }
}
