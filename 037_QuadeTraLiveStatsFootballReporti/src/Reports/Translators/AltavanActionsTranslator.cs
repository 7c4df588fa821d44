/*
 * Turns a sequence of scoring actions into numbered ScoringEvent records for reports. Each action
 * is matched to its scorer, first assister and second assister among the teams' players. For goals
 * credited to the scorer, a running goal tally is kept per player, seeded from that player's
 * competition statistics. The tally lives in a dictionary local to one call, so counts carry from
 * one action to the next only within the same sequence and in its order.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameEvents;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.AltavanGameEvents;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Stats;
using QuadeTra.LiveStats.Football.Shared;
using QuadeTra.LiveStats.Football.Domain.Events;
using Goal = QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions.Goal;
using Penalty = QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions.Penalty;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Translators
{
    public static class AltavanActionsTranslator
    {
        public static ScoringEvent[] TranslateScoringEvents( IEnumerable<ScoringAction> scoringActions,
                                                             TeamsValue<Team> teams,
                                                             TeamsPlayers teamsPlayers )
        {
            // Maps a player id to that player's goal total after their latest goal in this
            // sequence.
            var goalsByPlayers = new Dictionary<int, int>();

            // A player's first goal starts from the season total in their competition statistics;
            // later goals continue from the dictionary.
            int GetGoalsBefore(int playerId, int goalPerSeason)
            {
                return goalsByPlayers.TryGetValue( playerId, out var goals )
                    ? goals
                    : goalPerSeason;
            }

            return scoringActions.Select(
                (s,
                 i) =>
                {
                    int? playerGoalsBefore = null;
                    var player = teamsPlayers.GetPersonOrDefault( s.Scorer?.TeamId, s.Scorer?.PlayerId );
                    // Only non-own goals and penalties that result in a goal, scored by a player
                    // with competition statistics, are tallied; any other action keeps
                    // GoalsPerSeason null.
                    if ( ( ( s is Goal goal && !goal.IsOwnGoal() )
                               || s is Penalty { ResultsInGoal: true } )
                      && player?.CompetitionStatistics != null )
                    {
                        // Example: a player with 7 competition goals scores twice; the first goal
                        // records 8, and the second reads 8 from the dictionary and records 9.
                        playerGoalsBefore = GetGoalsBefore( player.Id, player.CompetitionStatistics.Goals ) + 1;
                        goalsByPlayers[player.Id] = playerGoalsBefore.Value;
                    }

                    teamsPlayers.TryGetPerson( s.Assist?.TeamId,
                                               s.Assist?.PlayerId,
                                               out var assistedBy );
                    teamsPlayers.TryGetPerson( s.SecondAssist?.TeamId,
                                               s.SecondAssist?.PlayerId,
                                               out var secondAssistedBy );

                    return new ScoringEvent
                           {
                               Number = i + 1,
                               Team = teams.GetTeamValue( s.GoalForTeam.Opponent() ),
                               ScoredBy = player,
                               Time = s.Time,
                               AssistedBy = assistedBy,
                               SecondAssistedBy = secondAssistedBy,
                               IsOwnGoal = s.IsOwnGoal(),
                               IsPenaltyGoal = s is Penalty,
                               GoalsPerSeason = playerGoalsBefore,
                               Description = s.Description
                           };
                } ).ToArray();
        }
    }
}
