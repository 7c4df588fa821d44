/*
 * Character offsets and lengths used to cut the period number and both team scores out of a
 * basketball scoreboard message string.
 */
namespace LiveStats.ExternalDevices.ScoreboardIntegration.Constants
{
    public static class BasketballPositions
    {
        public const short PeriodNumberPosition = 29;
        public const short PeriodNumberLength = 1;

        public const short HomeScorePosition = 10;
        public const short AwayScorePosition = 13;
        public const short ScoreLenght = 3;
    }
}
