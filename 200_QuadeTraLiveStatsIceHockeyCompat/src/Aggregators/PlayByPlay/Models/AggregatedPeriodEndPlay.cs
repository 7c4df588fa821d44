/*
 * Turns a period-end action into a play-by-play entry with no performing team. Its text uses the
 * elapsed clock, and its single END-PRD token, which GetPlay returns alone, uses the game clock.
 */
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Extensions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore.Models;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PlayByPlay.Models
{
    public class AggregatedPeriodEndPlay : AggregatedPlayBase
    {
        public AggregatedPeriodEndPlay(int playByPlayId, Score score, TeamAdvantage? powerPlayTeamAdvantage, PeriodEndAction action) : base(ActionType.PeriodEnd, playByPlayId, score, powerPlayTeamAdvantage, action, null)
        {
        }

        protected override bool IncludeGameClock => false;

        public override string GetPlayText()
        {
            return $"[{GameClockElapsed:mm\\:ss}] End of period.";
        }

        public override string GetPlayTokens()
        {
            // The format keeps only the minutes and seconds of GameClock, so a zero clock gives
            // "END-PRD: T:00:00".
            return $"END-PRD: T:{GameClock:mm\\:ss}";
        }
    }
}
