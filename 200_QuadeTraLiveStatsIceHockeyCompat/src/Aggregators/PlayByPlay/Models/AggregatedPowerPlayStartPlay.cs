/*
 * Marks the start of a team's power play, using the action that began it. It copies period and
 * clock data from that action but leaves ActionId and the performing team unset. The text names
 * the team by short code, and the token is the fixed "PP-START:", which GetPlay returns alone.
 */
using QuadeTra.LiveStats.IceHockey.SharedAggregators;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore.Models;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PlayByPlay.Models
{
    public class AggregatedPowerPlayStartPlay : AggregatedPlayBase
    {
        /// <summary>
        /// Unlike the end play, this passes the team's own TeamAdvantage to the base as the
        /// power-play side.
        /// </summary>
        public AggregatedPowerPlayStartPlay(int playByPlayId, Score score, Team powerPlayTeam, IGameAction startingAction) : base(ActionType.PowerPlayStart, playByPlayId, score, powerPlayTeam.TeamAdvantage, startingAction.PeriodSequenceNumber, startingAction.GameClock, startingAction.GameClockElapsed, startingAction.PeriodType, null)
        {
            PowerPlayTeam = powerPlayTeam;
        }

        public Team PowerPlayTeam { get; }

        protected override bool IncludeGameClock => false;

        public override string GetPlayText()
        {
            return $"[{GameClockElapsed:mm\\:ss}] Start power play for {PowerPlayTeam.ShortCode}.";
        }

        public override string GetPlayTokens()
        {
            return "PP-START:";
        }
    }
}
