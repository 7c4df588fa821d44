using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Calculators
{
    /// <summary>
    /// Builds fumble statistics for a play.
    /// </summary>
    class FumbleStatisticsCalculator
    {
        public FumbleStatisticsCalculator()
        {
        }

        /// <summary>
        /// Each fumble is charged to the player who last had the ball; a recovery that follows
        /// records who recovered it, where, and whether the fumbling team lost the ball.
        /// </summary>
        internal FumbleStatistics[] Calculate(Play play, GameAction[] playActions)
        {
            var context = new CalculationContext { fumbleStatistics = new List<FumbleStatistics>() };
            foreach (var action in playActions)
            {
                switch (action)
                {
                    case FumbleAction fumble:
                        ProcessFumble(fumble.TeamId, context.lastPlayerWithBall, fumble.YardLine, ref context);
                        break;
                    case RecoverAction recover when context.lastFumbleStatistic is { Recovered: false }:
                        context.lastFumbleStatistic.Recovered = true;
                        context.lastFumbleStatistic.RecoverBy = recover.PlayerOrTeam;
                        context.lastFumbleStatistic.RecoveredAtYardLine = recover.YardLine;
                        context.lastFumbleStatistic.Loss = recover.TeamId.HasValue && recover.TeamId != context.lastFumbleStatistic.TeamId;
                        context.lastPlayerWithBall = recover.PlayerOrTeam;
                        break;
                    case PassAction pass:
                        context.lastPlayerWithBall = pass.Result switch
                        {
                            PassResult.Complete => new PlayerOrTeam(pass.ReceiverId),
                            PassResult.Intercepted => new PlayerOrTeam(pass.InterceptedByPlayerId),
                            _ => pass.PlayerOrTeam
                        };
                        break;
                    case IActionWithPlayer withPlayer:
                        context.lastPlayerWithBall = withPlayer.PlayerOrTeam;
                        break;
                }
            }

            return context.fumbleStatistics.ToArray();
        }

        /// <summary>
        /// The context is a struct passed by ref, so updates made in a helper reach the caller's
        /// copy.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        private struct CalculationContext
        {
            /// <summary>
            /// The statistic that is the last fumble statistic
            /// </summary>
            public FumbleStatistics lastFumbleStatistic;

            /// <summary>
            /// The list of fumble statistics for the play
            /// </summary>
            public List<FumbleStatistics> fumbleStatistics;

            /// <summary>
            /// The last player that had the ball
            /// </summary>
            public PlayerOrTeam lastPlayerWithBall;
        }

        static void ProcessFumble(TeamId teamId, PlayerOrTeam playerOrTeam, YardLine yardLine, ref CalculationContext calculationContext)
        {
            // Record the fumble as the latest fumble statistic
            calculationContext.lastFumbleStatistic = new FumbleStatistics(teamId, playerOrTeam)
            {
                Fumbled = true,
                FumbleAtYardLine = yardLine
            };

            // Add the statistic and reset the last player with the ball
            calculationContext.fumbleStatistics.Add(calculationContext.lastFumbleStatistic);
            // The ball is loose after a fumble, so no player holds it until a later action sets
            // one.
            calculationContext.lastPlayerWithBall = null;
        }
    }
}
