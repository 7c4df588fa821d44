/*
 * Accumulates a rotation's team and opponent points and the team's stat counts from box-score
 * entries, and formats the rotation's players for display. AddStats may be called once for each
 * box score covering the rotation, and every total, playing time included, grows with each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using QuadeTra.LiveStats.Basketball.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.ReportingService.ExtensionMethods;

namespace QuadeTra.LiveStats.Basketball.ReportingService.AltavelReports.Rotations
{
    public class RotationStatisticsBase
    {
        public IEnumerable<int> PlayerIds { get; set; }

        public TimeSpan PlayingTime { get; private set; }
        public int TeamPoints { get; private set; }
        public int OpponentPoints { get; private set; }
        public int Difference => TeamPoints - OpponentPoints;
        /// <summary>
        /// When no playing time has been added, the double division gives infinity or NaN rather
        /// than throwing.
        /// </summary>
        public double PointsPerMinute => TeamPoints / PlayingTime.TotalMinutes;

        public int Rebounds { get; private set; }
        public int Steals { get; private set; }
        public int Turnovers { get; private set; }
        public int Assists { get; private set; }

        public string ScoreDisplay => $"{TeamPoints}-{OpponentPoints}";

        public void AddStats(TeamEntry entry, TeamEntry opponentEntry)
        {
            TeamPoints += entry.Points;
            OpponentPoints += opponentEntry.Points;
            Rebounds += entry.TotalReboundsCount;
            Steals += entry.StealsCount;
            Turnovers += entry.TotalTurnoversCount;
            Assists += entry.AssistsCount;
            // The entry's playing time is divided by five, so an entry with 10:00 adds 2:00.
            PlayingTime += TimeSpan.FromMilliseconds(entry.PlayingTime.TotalMilliseconds / 5);
        }

        public string GetDisplayName<T>(TeamModel<T> team, NamesFormat namesFormat, bool rtl) where T : RotationStatisticsBase
        {
            var sb = new StringBuilder();
            var players = team.GetPlayers(this.PlayerIds);
            var rtlChar = rtl ? "\u200F" : "\u200E";//U+200F RIGHT-TO-LEFT MARK and U+200E LEFT-TO-RIGHT MARK respectively
            // Players come out in roster order, not PlayerIds order. Each is written as the
            // direction mark, shirt number, "- ", short name and "/ ", which leaves a trailing "/
            // " after the last player.
            foreach (var player in players)
            {
                sb.Append(rtlChar); // mitigates the reversing of the shirt number
                sb.Append(player.ShirtNumber);
                sb.Append("- ");
                sb.Append(player.ShortName(namesFormat));
                sb.Append("/ ");
            }
            return sb.ToString();
        }
    }
}
