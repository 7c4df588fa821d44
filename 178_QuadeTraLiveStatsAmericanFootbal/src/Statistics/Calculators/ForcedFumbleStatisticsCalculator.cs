/*
 * Credits forced fumbles on a play to the team opposite the one that lost the ball, with the
 * forcing player when one is known. Actions are walked in order. A fumble action not marked as
 * unforced adds one record to a running list. The first sack-fumble pass that names a sacker or an
 * assister returns at once with only its own one or two records. Try plays yield nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;
using Action = QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Calculators
{
    class ForcedFumbleStatisticsCalculator
    {
        public ForcedFumbleStatistics[] Calculate(Play play, GameAction[] playActions)
        {
            // Try plays get an empty array, not null.
            if (play.PlayType == QuadeTra.LiveStats.AmericanFootball.Domain.Shared.PlayType.Try)
            {
                return Array.Empty<ForcedFumbleStatistics>();
            }

            var forcedFumbleStatistics = new List<ForcedFumbleStatistics>();

            foreach (var playAction in playActions)
            {
                // A sack fumble whose two sack ids are both null matches neither branch below and
                // adds nothing, so the walk goes on to the next action.
                if (playAction is PassAction passAction && passAction.Result == PassResult.SackFumble)
                {
                    // A single sacking player is credited with forcing the fumble.
                    if ((passAction.SackedByPlayerId != null && passAction.SackAssistedByPlayerId == null) ||
                        (passAction.SackedByPlayerId == null && passAction.SackAssistedByPlayerId != null))
                    {
                        // Exactly one id is set here; e.g. SackedByPlayerId null and assister 7
                        // credits player 7 alone.
                        var sackedById = passAction.SackedByPlayerId != null
                            ? new PlayerOrTeam(passAction.SackedByPlayerId.Value)
                            : new PlayerOrTeam(passAction.SackAssistedByPlayerId.Value);

                        return new[]
                        {
                            new ForcedFumbleStatistics(passAction.TeamId.GetOppositeTeam(), sackedById)
                        };
                    }

                    if (passAction.SackedByPlayerId != null && passAction.SackAssistedByPlayerId != null)
                    {
                        // Both sackers share the forced fumble, each getting a full record for the
                        // defense.
                        return new[]
                        {
                            new ForcedFumbleStatistics(passAction.TeamId.GetOppositeTeam(),
                                new PlayerOrTeam(passAction.SackedByPlayerId.Value)),
                            new ForcedFumbleStatistics(passAction.TeamId.GetOppositeTeam(),
                                new PlayerOrTeam(passAction.SackAssistedByPlayerId.Value))
                        };
                    }
                }

                if (playAction is FumbleAction fumbleAction && fumbleAction.NoForce == false)
                {
                    // When no forcing player is named, the record is still added, with a null
                    // player.
                    var playerId = fumbleAction.ForcedByPlayerId.HasValue
                        ? new PlayerOrTeam(fumbleAction.ForcedByPlayerId.Value)
                        : null;

                    forcedFumbleStatistics.Add(new ForcedFumbleStatistics(fumbleAction.TeamId.GetOppositeTeam(), playerId));
                }
            }

            return forcedFumbleStatistics.ToArray();
        }
    }
}
