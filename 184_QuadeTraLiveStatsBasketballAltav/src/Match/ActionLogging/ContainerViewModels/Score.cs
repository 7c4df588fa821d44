/*
 * An immutable pair of team scores used to compute score changes; subtraction gives the per-team
 * difference.
 */
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels
{
    internal struct Score
    {
        public static Score Empty => new Score(0, 0);

        public int Score1 { get; }

        public int Score2 { get; }

        public Score(int score1, int score2)
        {
            Score1 = score1;
            Score2 = score2;
        }

        /// <summary>
        /// Credits the points to the given team only. For example, 3 points for Team2 gives (0, 3),
        /// and any other team value gives (0, 0).
        /// </summary>
        public Score(int pointsMade, TeamIdDto team)
        {
            Score1 = team == TeamIdDto.Team1 ? pointsMade : 0;
            Score2 = team == TeamIdDto.Team2 ? pointsMade : 0;
        }

        public bool IsEmpty => Score1 == 0 && Score2 == 0;

        public static Score operator -(Score left, Score right)
        {
            return new Score(left.Score1 - right.Score1, left.Score2 - right.Score2);
        }
    }
}
