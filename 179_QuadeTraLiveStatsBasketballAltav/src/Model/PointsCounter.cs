/*
 * Tallies attempts and makes for one kind of shot, counting both shots and the points they carry.
 * Attempts are added or removed one at a time, and Add merges another counter's totals. Missed
 * shots and the success percentage are derived from these counts.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Model
{
    public class PointsCounter
    {
        public int AttemptedShotsCount { get; private set; }

        public int AttemptedPointsCount { get; private set; }

        public int MadeShotsCount { get; private set; }

        public int MadePointsCount { get; private set; }

        /// <summary>
        /// Prints e.g. "3/4 75 %".
        /// </summary>
        public override string ToString()
        {
            return $"{MadeShotsCount}/{AttemptedShotsCount} {Percentage} %";
        }

        public double Percentage
        {
            get
            {
                // Zero when nothing was attempted; otherwise e.g. 3 made of 4 gives 75.
                if (AttemptedShotsCount == 0)
                {
                    return 0;
                }

                return MadeShotsCount * 100.0 / AttemptedShotsCount;
            }
        }

        public int MissedShotsCount => AttemptedShotsCount - MadeShotsCount;

        internal void AddAttempt(bool made, int points)
        {
            AttemptedShotsCount++;
            AttemptedPointsCount += points;

            if (made)
            {
                MadeShotsCount++;
                MadePointsCount += points;
            }
        }

        /// <summary>
        /// Mirrors AddAttempt, so undoing a shot needs the same made flag and points it was added
        /// with.
        /// </summary>
        internal void RemoveAttempt(bool made, int points)
        {
            AttemptedShotsCount--;
            AttemptedPointsCount -= points;

            if (made)
            {
                MadeShotsCount--;
                MadePointsCount -= points;
            }
        }

        internal void Add(PointsCounter other)
        {
            AttemptedShotsCount += other.AttemptedShotsCount;
            AttemptedPointsCount += other.AttemptedPointsCount;
            MadeShotsCount += other.MadeShotsCount;
            MadePointsCount += other.MadePointsCount;
        }
    }
}
