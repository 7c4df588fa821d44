/*
 * Models a timeout in the play-by-play, naming who called it and formatting it both as display
 * text and as a comment token line with the period in words.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.SharedAggregators;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore.Models;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PlayByPlay.Models
{
    public class AggregatedTimeoutPlay : AggregatedPlayBase 
    {
        /// <summary>
        /// Only periods 1 to 6 have words; any other number gives an empty string in the token
        /// text.
        /// </summary>
        private readonly Dictionary<int, string> periodFriendlyNumbers = new Dictionary<int, string>
        {
            {1, "first"},
            {2, "second"},
            {3, "third"},
            {4, "fourth"},
            {5, "fifth"},
            {6, "sixth"}
        };

        public AggregatedTimeoutPlay(int playByPlayId, Score score, TeamAdvantage? powerPlayTeamAdvantage, Team team, TimeoutAction action)
            : base(ActionType.Timeout, playByPlayId, score, powerPlayTeamAdvantage, action, action.TeamId)
        {
            // Media timeouts are credited to Media whatever the team; otherwise the team's short
            // code is used, and with no team TimeoutCaller stays null.
            if (action.TimeoutType == TimeoutType.Media)
            {
                TimeoutCaller = "Media"; 
            }
            else if (team != null)
            {
                TimeoutCaller = team.ShortCode;
            }
        }

        public string TimeoutCaller { get; }

        protected override string GameClockAndPlayTokensSeparator => "\r\n";

        public override string GetPlayText()
        {
            // E.g. elapsed 4 minutes 7 seconds with caller HOM gives "[04:07] Timeout HOM."
            return $"[{GameClockElapsed:mm\\:ss}] Timeout {TimeoutCaller}.";
        }

        public override string GetPlayTokens()
        {
            var friendlyPeriodNumber = GetFriendlyPeriodNumber(PeriodSequenceNumber);
            // E.g. HOM at 04:07 of period 2 reads "CMT:HOM calls timeout at 04:07 of the second
            // period".
            return $"CMT:{TimeoutCaller} calls timeout at {GameClockElapsed:mm\\:ss} of the {friendlyPeriodNumber} period";
        }

        private string GetFriendlyPeriodNumber(int periodSequenceNumber)
        {
            return periodFriendlyNumbers.ContainsKey(periodSequenceNumber) ? periodFriendlyNumbers[periodSequenceNumber] : string.Empty;
        }
    }
}
