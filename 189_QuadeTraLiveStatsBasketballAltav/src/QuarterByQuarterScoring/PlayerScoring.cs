/*
 * Accumulates one player's points per period and in total. QuarterByQuarterModel feeds it with
 * overtimes past the display cap already folded into the fifth-overtime bucket. GetPeriodPoints
 * reads those buckets back, applying the same fold to the period it is asked for.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using NamesFormat = QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing.NamesFormat;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.QuarterByQuarterScoring
{
    public class PlayerScoring
    {
        /// <summary>
        /// Keyed by Period under the dictionary's default comparer, so lookups depend on Period's
        /// own equality.
        /// </summary>
        readonly Dictionary<Period, int> scorings;
        readonly PlayerInfoDto playerData;

        /// <summary>
        /// Yields false rather than throwing when no player data was given.
        /// </summary>
        public bool IsCaptain => playerData?.IsCaptain == true;
        public string ShirtNumber => playerData.ShirtNumber;
        public string Position => playerData.Position;

        public int TotalScore { get; private set; }

        public PlayerScoring(PlayerInfoDto playerData)
        {
            this.playerData = playerData;
            scorings = new Dictionary<Period, int>();
        }

        public void AddPeriodPoints(Period period, int score)
        {
            // A period can arrive more than once when several overtimes are folded into one
            // bucket, for example OT6 and OT7 both stored under OT5, so the points are added
            // together.
            if (scorings.ContainsKey(period))
                scorings[period] += score;
            else
                scorings.Add(period, score);

            // TotalScore grows with every call, so it always equals the sum of all stored buckets.
            TotalScore += score;
        }

        public int GetPeriodPoints(Period period)
        {
            // Any overtime numbered five or higher reads the shared OT5 bucket; for example, OT7
            // returns OT5's sum. A period that was never added throws KeyNotFoundException from
            // the indexer.
            if (period.IsOvertime && period.Number >= QuarterByQuarterModel.MaxDisplayedOvertimePeriodsCount)
                return scorings[new Period(QuarterByQuarterModel.MaxDisplayedOvertimePeriodsCount, true)];

            return scorings[period];
        }

        public string FormatPlayerName(NamesFormat nameFormat)
        {
            return playerData.FullName(nameFormat);
        }
    }
}
