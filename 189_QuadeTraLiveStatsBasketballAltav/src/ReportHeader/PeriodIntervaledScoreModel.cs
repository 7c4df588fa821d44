/*
 * Holds one period header plus two score lists that IntervalScoringModel fills in step, so index i
 * in both lists is the same interval's cumulative score.
 */
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.ReportHeader
{
    public class PeriodIntervaledScoreModel
    {
        public string Header { get; }
        public List<int> Team1Scores { get; }
        public List<int> Team2Scores { get; }

        public PeriodIntervaledScoreModel(string header)
        {
            Header = header;
            Team1Scores = new List<int>();
            Team2Scores = new List<int>();
        }
    }
}
