/*
 * Adds up points per team, per player and per period in two nested dictionaries, one per team,
 * keyed by player id and then by period. Add creates or extends entries.
 * GetPlayerPeriodScoredPoints reads them back and gives 0 where nothing was recorded. Both go
 * through GetScorings, which picks the team's dictionary and rejects any other team id, so neither
 * reads nor writes are possible for an unspecified team.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.ScoreCalculation.Models
{
    public class QuarterByQuarterScoring
    {
        private readonly Dictionary<long, Dictionary<Period, int>> _team1Scorings;
        private readonly Dictionary<long, Dictionary<Period, int>> _team2Scorings;

        public QuarterByQuarterScoring()
        {
            _team1Scorings = new Dictionary<long, Dictionary<Period, int>>();
            _team2Scorings = new Dictionary<long, Dictionary<Period, int>>();
        }

        public int GetPlayerPeriodScoredPoints(TeamIdDto teamId, long playerId, Period period)
        {
            var scorings = GetScorings(teamId);
            var result = 0;
            if (scorings.TryGetValue(playerId, out var player))
            {
                // If the period is missing, TryGetValue sets result to 0, so an unknown player or
                // period reads as 0.
                player.TryGetValue(period, out result);
            }
            return result;
        }

        internal void Add(TeamIdDto teamId, long playerId, Period period, int points)
        {
            var scorings = GetScorings(teamId);
            if (!scorings.TryGetValue(playerId, out var playerScorings))
            {
                playerScorings = new Dictionary<Period, int> { { period, points } };
                scorings.Add(playerId, playerScorings);
            }
            else
            {
                // TryAdd fails only when the period already has a total, and then the points are
                // summed: adding 2 and then 3 for one period stores 5.
                if (!playerScorings.TryAdd(period, points))
                {
                    playerScorings[period] += points;
                }
            }
        }

        private Dictionary<long, Dictionary<Period, int>> GetScorings(TeamIdDto teamId)
        {
            Dictionary<long, Dictionary<Period, int>> scorings;
            switch (teamId)
            {
                case TeamIdDto.Team1:
                    scorings = _team1Scorings;
                    break;
                case TeamIdDto.Team2:
                    scorings = _team2Scorings;
                    break;
                // Any value other than Team1 or Team2 throws, for both Add and reads.
                default:
                    throw new InvalidOperationException($"Team id {teamId} is not supported");
            }

            return scorings;
        }
    }
}
