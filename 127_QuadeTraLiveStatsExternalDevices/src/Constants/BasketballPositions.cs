/*
 * Fixed positions and lengths for the period number and both team scores in basketball scoreboard
 * data.
 */
namespace QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Constants
{
    public static class BasketballPositions
    {
        public const short PeriodNumberPosition = 29;
        public const short PeriodNumberLength = 1;
        public const short HomeScorePosition = 10;
        /// <summary>
        /// Starts right after the three-long home score at 10–12.
        /// </summary>
        public const short AwayScorePosition = 13;
        public const short ScoreLenght = 3;
    }
}
