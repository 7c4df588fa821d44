/*
 * Groups one team's number, its total statistics and an optional per-period breakdown. Clone
 * copies these in depth.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
{
    [DataContract]
    [KnownType(typeof(BoxScoreMessageTotal))]
    public class BoxScoreMessageTeam
    {
        [DataMember(Name = "teamNumber")]
        public int TeamNumber { get; set; }

        [DataMember(Name = "total")]
        public BoxScoreMessageTotal Total { get; set; }

        [DataMember(Name = "periods")]
        public PeriodBoxScore[] Periods { get; set; }

        public BoxScoreMessageTeam()
        {
            // Total starts non-null, but Periods starts null until a caller assigns it.
            Total = new BoxScoreMessageTotal();
        }

        public BoxScoreMessageTeam Clone()
        {
            var copy = (BoxScoreMessageTeam) MemberwiseClone();
            copy.Total = Total?.Clone();
            // A null Periods stays null in the copy. The loop guard then skips copying, and each
            // period and the total are cloned separately.
            copy.Periods = Periods == null ? null : new PeriodBoxScore[Periods.Length];
            for (int i = 0; Periods != null && i < Periods.Length; ++i)
            {
                copy.Periods[i] = Periods[i]?.Clone();
            }

            return copy;
        }
    }
}
