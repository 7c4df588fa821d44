/*
 * Turns the current period and two teams' box-score data into fixed-width text fields for a
 * scoreboard. Integers are formatted with "D2", which sets a minimum of two digits: 7 gives "07",
 * while 123 stays "123". Short codes are requested at width 8 and names at width 20, space-filled
 * on the right.
 */
using QuadeTra.LiveStats.IceHockey.Compatibility.Extensions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore.Models;
using System.Linq;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Scoreboard.Models
{
    public class Context
    {
        public string CurrentPeriodSequenceNumber { get; }
        public string VisitorTeamId { get; }
        public string HomeTeamId { get; }
        public string VisitorTeamName { get; }
        public string HomeTeamName { get; }
        public string VisitorScore { get; }
        public string[] VisitorScoresPerPeriod { get; }
        public string HomeScore { get; }
        public string[] HomeScoresPerPeriod { get; }

        public Context(
            int currentPeriodSequenceNumber,
            Team visitorTeam,
            Team homeTeam)
        {
            CurrentPeriodSequenceNumber = currentPeriodSequenceNumber.ToString("D2");
            VisitorTeamId = visitorTeam.ShortCode.GetSubstringFilledIfShorterOrNull(8, ' ', PadDirection.Right);
            HomeTeamId = homeTeam.ShortCode.GetSubstringFilledIfShorterOrNull(8, ' ', PadDirection.Right);
            VisitorTeamName = visitorTeam.Name.GetSubstringFilledIfShorterOrNull(20, ' ', PadDirection.Right);
            HomeTeamName = homeTeam.Name.GetSubstringFilledIfShorterOrNull(20, ' ', PadDirection.Right);
            VisitorScore = visitorTeam.Goals.ToString("D2");
            HomeScore = homeTeam.Goals.ToString("D2");
            // Per-period goals are requested as 6 entries with 0 as filler, so a three-period list
            // [1, 0, 2] becomes "01", "02" and "00" in their places, plus three more "00".
            VisitorScoresPerPeriod = visitorTeam.GoalsPerPeriod.GetSubListFilledIfShorter(6, () => 0).Select(x => x.ToString("D2")).ToArray();
            HomeScoresPerPeriod = homeTeam.GoalsPerPeriod.GetSubListFilledIfShorter(6, () => 0).Select(x => x.ToString("D2")).ToArray();
        }
    }
}
