namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Aggregators
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// The scorer.
    /// </summary>
    internal class Scorer
    {
        /// <summary>
        /// The domain id to goals.
        /// </summary>
        private readonly Dictionary<int, Goal> domainIdToGoals = new Dictionary<int, Goal>();

        /// <summary>
        /// Gets the current score.
        /// </summary>
        public int CurrentScore { get; private set; }

        /// <summary>
        /// The reset.
        /// </summary>
        public void Reset()
        {
            this.domainIdToGoals.Clear();
            this.CurrentScore = 0;
        }

        /// <summary>
        /// Adds the shot.
        /// </summary>
        /// <param name="actionDomainId">The action domain id.</param>
        /// <param name="points">The points.</param>
        /// <param name="succeeded">If true, the shot is counted as made, otherwise it is missed (i.e. only points are scored if shot succeeded &amp; points &gt; 0).</param>
        public void AddOrEditShot(int actionDomainId, int points, bool succeeded)
        {
            // Removing first makes a repeated call replace the shot instead of throwing on a
            // duplicate key. Removing an absent id does nothing.
            this.domainIdToGoals.Remove(actionDomainId);
            this.domainIdToGoals.Add(
                actionDomainId,
                new Goal()
                {
                    Points = points,
                    Succeeded = succeeded,
                });
            // The score is recomputed from every stored shot, not adjusted by a delta, so edits
            // and replacements cannot drift.
            this.Recalculate();
        }

        /// <summary>
        /// Edits the shot result.
        /// </summary>
        /// <param name="actionDomainId">The action domain id.</param>
        /// <param name="succeeded">If true, the shot is counted as made, otherwise it is missed (i.e. only points are scored if shot succeeded &amp; points &gt; 0).</param>
        public void EditShot(int actionDomainId, bool succeeded)
        {
            // Unknown ids are ignored. Goal is a class, so changing it here updates the stored
            // entry.
            if (this.domainIdToGoals.TryGetValue(actionDomainId, out var goal))
            {
                goal.Succeeded = succeeded;
                this.Recalculate();
            }
        }

        /// <summary>
        /// Removes the shot.
        /// </summary>
        /// <param name="actionDomainId">The action domain id.</param>
        public void RemoveShot(int actionDomainId)
        {
            // The score is recomputed only when a shot was actually removed.
            if (this.domainIdToGoals.Remove(actionDomainId))
            {
                this.Recalculate();
            }
        }

        /// <summary>
        /// The recalculate.
        /// </summary>
        private void Recalculate()
        {
            // Only made shots count. For example, a made 2-pointer and a missed 3-pointer give 2,
            // and no shots give 0.
            this.CurrentScore = this.domainIdToGoals.Values.Sum(v => v.PointsIfSucceeded);
        }

        /// <summary>
        /// The goal.
        /// </summary>
        private class Goal
        {
            /// <summary>
            /// Gets or sets the points.
            /// </summary>
            public int Points { get; set; }

            /// <summary>
            /// Gets the points if goal shot was succeeded.
            /// </summary>
            public int PointsIfSucceeded => this.Succeeded ? this.Points : 0;

            /// <summary>
            /// Gets or sets a value indicating whether succeeded.
            /// </summary>
            public bool Succeeded { get; set; }
        }
    }
}
