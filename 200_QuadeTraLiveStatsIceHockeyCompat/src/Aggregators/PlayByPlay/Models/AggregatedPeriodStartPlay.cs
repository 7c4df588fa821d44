/*
 * Turns the face-off that opens a period into a play-by-play entry. It records the period number
 * and whether the period is overtime. The text names the period through a fixed lookup table, and
 * the tokens carry the period sequence number and the game clock.
 */
using System.Collections.Generic;

using QuadeTra.LiveStats.IceHockey.SharedAggregators;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore.Models;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PlayByPlay.Models
{
    public class AggregatedPeriodStartPlay : AggregatedPlayBase
    {
        /// <summary>
        /// Friendly names exist only for period numbers 1 to 6, and GetPlayText indexes this table
        /// by PeriodNumber.
        /// </summary>
        private readonly Dictionary<int, string> periodFriendlyNumbers = new Dictionary<int, string>() { { 1, "1st" }, { 2, "2nd" }, { 3, "3rd" }, { 4, "4th" }, { 5, "5th" }, { 6, "6th" } };

        public AggregatedPeriodStartPlay(int playByPlayId, Score score, TeamAdvantage? powerPlayTeamAdvantage, FaceOffAction action) : base(ActionType.PeriodStart, playByPlayId, score, powerPlayTeamAdvantage, action, null)
        {
            PeriodNumber = action.PeriodNumber;
            // Every non-Regulation period type counts as overtime, so period 4 of such a type
            // reads "Start of 4th overtime period.".
            PeriodIsOvertime = action.PeriodType != PeriodType.Regulation;
        }

        public int PeriodNumber { get; }

        public bool PeriodIsOvertime { get; }

        protected override bool IncludeGameClock => false;

        public override string GetPlayText()
        {
            string overtimeText = PeriodIsOvertime ? " overtime" : string.Empty;

            return $"[{GameClockElapsed:mm\\:ss}] Start of {periodFriendlyNumbers[PeriodNumber]}{overtimeText} period.";
        }

        public override string GetPlayTokens()
        {
            // The tokens use PeriodSequenceNumber from the action, not PeriodNumber.
            string prd = $"PRD:{PeriodSequenceNumber}";
            return $"{prd} T:{GameClock:mm\\:ss}";
        }
    }
}
