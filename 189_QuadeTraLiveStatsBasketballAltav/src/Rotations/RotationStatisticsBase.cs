/*
 * Accumulates box-score figures for one set of players across the intervals in which they played
 * together. Each AddStats call adds the team's and opponent's points plus team rebounds, steals,
 * turnovers, assists and a share of playing time. Difference, rate per minute and score text are
 * derived from those sums on each read. GetDisplayName resolves the player ids through a TeamModel
 * into a direction-marked label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using NamesFormat = QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing.NamesFormat;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.Rotations
{
    public class RotationStatisticsBase
    {
        public IEnumerable<int> PlayerIds { get; set; }
        public TimeSpan PlayingTime { get; private set; }
        public int TeamPoints { get; private set; }
        public int OpponentPoints { get; private set; }
        public int Difference { get { return TeamPoints - OpponentPoints; } }

        /// <summary>
        /// Floating-point division, so zero playing time gives Infinity, or NaN when there are also
        /// no points.
        /// </summary>
        public double PointsPerMinute
        {
            get { return (double)TeamPoints / PlayingTime.TotalMinutes; }
        }

        public int Rebounds { get; private set; }
        public int Steals{ get; private set; }
        public int Turnovers{ get; private set; }
        public int Assists{ get; private set; }

        public string ScoreDisplay
        {
            get { return string.Format("{0}-{1}", TeamPoints, OpponentPoints); }
        }

        /// <summary>
        /// Called once per interval; every figure is summed, never replaced.
        /// </summary>
        public void AddStats(TeamEntry entry, TeamEntry opponentEntry)
        {
            TeamPoints += entry.Points;
            OpponentPoints += opponentEntry.Points;

            Rebounds += entry.TotalReboundsCount;
            Steals += entry.StealsCount;
            Turnovers += entry.TotalTurnoversCount;
            Assists += entry.AssistsCount;
            
            // Adds one fifth of the entry's playing time; for example, an entry of 10:00 adds
            // 2:00.
            PlayingTime += TimeSpan.FromMilliseconds(entry.PlayingTime.TotalMilliseconds / 5);
        }

        /// <summary>
        /// Returns a list of player jersey numbers followed by short names.
        /// </summary>
        public string GetDisplayName<T>(TeamModel<T> team, NamesFormat namesFormat, bool rtl)
            where T : RotationStatisticsBase
        {
            var sb = new StringBuilder();
            // Ids not found among the team's players are dropped, and the order follows the team's
            // player list.
            var players = team.GetPlayers(PlayerIds);
            // Each entry is prefixed with a Unicode right-to-left or left-to-right mark, so number
            // and name lay out in the requested direction.
            var rtlChar = rtl ? "\u200F" : "\u200E";
            foreach (var playerInfo in players)
            {
                sb.Append(rtlChar);
                sb.Append(playerInfo.ShirtNumber);
                sb.Append("- ");
                sb.Append(playerInfo.ShortName(namesFormat));
                // Every entry, including the last, ends with "/ ", giving for example "7- Name/
                // 12- Name/ ".
                sb.Append("/ ");
            }
        
            return sb.ToString();
        }
    }
}
