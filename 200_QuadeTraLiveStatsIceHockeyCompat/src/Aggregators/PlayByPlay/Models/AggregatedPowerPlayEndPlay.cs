/*
 * Marks the end of a team's power play, using the action that ended it. It takes period and clock
 * data from that action, but no action id, no power-play side and no performing team. The text
 * names the team by short code, and the token is the fixed "PP-END:", which GetPlay returns alone.
 */
using QuadeTra.LiveStats.IceHockey.SharedAggregators;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore.Models;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PlayByPlay.Models
{
    public class AggregatedPowerPlayEndPlay : AggregatedPlayBase
    {
        /// <summary>
        /// Going through the clock-based constructor leaves ActionId null even though an action is
        /// supplied.
        /// </summary>
        public AggregatedPowerPlayEndPlay(int playByPlayId, Score score, Team powerPlayTeam, IGameAction endingAction) : base(ActionType.PowerPlayEnd, playByPlayId, score, null, endingAction.PeriodSequenceNumber, endingAction.GameClock, endingAction.GameClockElapsed, endingAction.PeriodType, null)
        {
            PowerPlayTeam = powerPlayTeam;
        }

        public Team PowerPlayTeam { get; }

        protected override bool IncludeGameClock => false;

        public override string GetPlayText()
        {
            return $"[{GameClockElapsed:mm\\:ss}] End power play for {PowerPlayTeam.ShortCode}.";
        }

        public override string GetPlayTokens()
        {
            return "PP-END:";
        }
    }
}
