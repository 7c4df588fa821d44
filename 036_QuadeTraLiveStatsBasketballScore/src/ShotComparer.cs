/*
 * Orders shots by match time, with null placed before any shot. Shots with equal times compare as
 * 0, so the comparer does not decide their relative order.
 */
using QuadeTra.LiveStats.Basketball.ScoreCalculation.Models;

namespace QuadeTra.LiveStats.Basketball.ScoreCalculation
{
    internal class ShotComparer : IComparer<Shot>
    {
        public int Compare(Shot x, Shot y)
        {
            if (ReferenceEquals(x, y)) return 0;
            if (ReferenceEquals(null, x)) return -1;
            if (ReferenceEquals(null, y)) return 1;
            return x.MatchTime.CompareTo(y.MatchTime);
        }
    }

}
