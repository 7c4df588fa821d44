/*
 * Tracks shots by action domain id, each storing its points and whether it went in, and keeps
 * CurrentScore equal to the summed points of the successful ones. Every add, edit or removal
 * re-sums all stored shots, and Reset clears them.
 */
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.Aggregators
{
    /// <summary>
    /// Calculates score changes due to editing and removing shots.
    /// </summary>
    class Scorer
    {
        readonly Dictionary<int, Goal> _domainIdToGoals = new Dictionary<int, Goal>();

        public int CurrentScore { get; private set; }

        public void Reset()
        {
            _domainIdToGoals.Clear();
            CurrentScore = 0;
        }

        public void AddOrEditShot(int actionDomainId, int points, bool succeeded)
        {
            // Removing first lets a repeated id overwrite the earlier shot instead of throwing.
            // For example, AddOrEditShot(7, 2, true) called twice leaves the score at 2, not 4.
            _domainIdToGoals.Remove(actionDomainId);
            _domainIdToGoals.Add(actionDomainId, new Goal { Points = points, Succeeded = succeeded });
            Recalculate();
        }

        public void EditShot(int actionDomainId, bool succeeded)
        {
            // An unknown id is ignored and the score stays unchanged. The stored points are kept;
            // only the success flag changes.
            if (_domainIdToGoals.TryGetValue(actionDomainId, out var goal))
            {
                goal.Succeeded = succeeded;
                Recalculate();
            }
        }

        public void RemoveShot(int actionDomainId)
        {
            if (_domainIdToGoals.Remove(actionDomainId))
            {
                Recalculate();
            }
        }

        void Recalculate()
        {
            // This is a full re-sum rather than a delta. For example, a made 2 and a missed 3 give
            // 2.
            CurrentScore = _domainIdToGoals.Values.Sum(v => v.PointsIfSucceeded);
        }

        public int GetScore(int actionDomainId)
        {
            // Returns 0 both for an unknown id and for a missed shot.
            if(!_domainIdToGoals.TryGetValue(actionDomainId, out var goal))
            {
                return 0;
            }

            return goal.PointsIfSucceeded;
        }
        
        class Goal
        {
            public int Points { get; set; }

            public int PointsIfSucceeded => Succeeded ? Points : 0;

            public bool Succeeded { get; set; }
        }
    }
}
