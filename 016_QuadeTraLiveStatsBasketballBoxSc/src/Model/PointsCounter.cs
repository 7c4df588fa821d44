/*
 * Tracks made and attempted shots and their points for one shot category. AddAttempt is the only
 * way to change the counts, and percentage and misses are derived from them.
 */
namespace QuadeTra.LiveStats.Basketball.BoxScore.Model
{
    public class PointsCounter
    {
        public int AttemptedShotsCount { get; private set; }

        public int AttemptedPointsCount { get; private set; }
        
        public int MadeShotsCount { get; private set; }

        public int MadePointsCount { get; private set; }

        public override string ToString()
        {
            return $"{MadeShotsCount}/{AttemptedShotsCount} {Percentage} %";
        }

        public double Percentage
        {
            get
            {
                if (AttemptedShotsCount == 0)
                {
                    return 0;
                }

                // Multiplying by 100.0 forces floating division: 3 made of 4 attempts give 75.
                // With no attempts it returns 0.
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
    }
}
