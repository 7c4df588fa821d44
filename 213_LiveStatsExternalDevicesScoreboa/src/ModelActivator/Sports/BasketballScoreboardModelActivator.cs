/*
 * Builds a BasketballScoreboardModel from one raw message. It combines the base class's clock
 * parsing with field offsets from BasketballPositions and a shot clock flag read at index 118.
 */
using LiveStats.ExternalDevices.ScoreboardIntegration.Constants;
using LiveStats.ExternalDevices.ScoreboardIntegration.Output.Sports;

namespace LiveStats.ExternalDevices.ScoreboardIntegration.ModelActivator.Sports
{
    public class BasketballScoreboardModelActivator : ScoreboardModelActivator<BasketballScoreboardModel>
    {
        public override BasketballScoreboardModel CreateInstance(string scoreboardInput)
        {
            // These three parses run first. The shot clock check needs at least 119 characters, so
            // a shorter message throws ModelValidationException before any substring below is
            // read.
            var isClockRunning = ParseIsClockRunning(scoreboardInput);
            var clock = ParseClock(scoreboardInput);
            var isShotClockRunning = ParseIsShotClockRunning(scoreboardInput);

            // The TryParse results are ignored. A field that is not a number leaves its value at
            // 0, so a blank period digit gives period 0.
            int.TryParse(scoreboardInput.Substring(BasketballPositions.PeriodNumberPosition, BasketballPositions.PeriodNumberLength), out var periodNumber);
            int.TryParse(scoreboardInput.Substring(BasketballPositions.HomeScorePosition, BasketballPositions.ScoreLenght), out var homeScore);
            int.TryParse(scoreboardInput.Substring(BasketballPositions.AwayScorePosition, BasketballPositions.ScoreLenght), out var awayScore);

            return new BasketballScoreboardModel(periodNumber, homeScore, awayScore, clock, isClockRunning, isShotClockRunning);
        }

        private static bool? ParseIsShotClockRunning(string input)
        {
            ValidateInputLength(input, "IsShotClockRunning", 118);

            // A NUL character or a space means the message reports no shot clock, which gives null
            // rather than an error.
            if (input[118] == 0 || input[118] == ' ')
            {
                return null;
            }

            // Unlike the game clock flag, this comparison is case sensitive, so a lowercase 'r' or
            // 's' throws.
            switch (input[118])
            {
                case 'R':
                    return true;
                case 'S':
                    return false;
                default:

                    throw new Exceptions.ZalviMex.ModelValidationException(
                        "Invalid ZalviMex message. Clock status value is invalid. Couldn't parse IsShotClockRunning");
            }
        }
    }
}
