/*
 * Holds the scoring rules of a match: the period count, the points to win a normal set and the
 * deciding set, and the discipline. The C# names differ from the JSON keys.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.PreMatch.DataContracts
{
    [DataContract]
    public class Setup
    {
        [DataMember(Name = "periods")]
        public Periods Periods { get; set; }

        [DataMember(Name = "pointsForWin")]
        public int PointsToWinSet { get; set; }

        [DataMember(Name = "pointsForWinTieBreak")]
        public int PointsToWinDeciderSet { get; set; }

        [DataMember(Name = "discipline")]
        public Discipline Discipline { get; set; }
    }
}
