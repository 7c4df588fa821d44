/*
 * One team's side of a box score: its number, a running total, and an optional array of per-period
 * box scores.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts;

#nullable enable
namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
    [DataContract]
    [KnownType(typeof(BoxScoreMessageTotal))]
    public class BoxScoreMessageTeam
    {
        [DataMember(Name = "teamNumber")]
        public int TeamNumber { get; set; }

        [DataMember(Name = "total")]
        public BoxScoreMessageTotal Total { get; set; }

        /// <summary>
        /// Periods may be null. Without EmitDefaultValue set to false, a null value is still
        /// written out.
        /// </summary>
        [DataMember(Name = "periods")]
        public PeriodBoxScore[]? Periods { get; set; }

        public BoxScoreMessageTeam()
        {
            Total = new BoxScoreMessageTotal();
        }

        public BoxScoreMessageTeam Clone()
        {
            var clone = (BoxScoreMessageTeam) MemberwiseClone();

            // Total and each period are cloned separately. Null entries stay null, and the
            // null-forgiving operator only silences the nullable warning.
            clone.Total = Total?.Clone()!;
            if (Periods != null)
            {
                clone.Periods = new PeriodBoxScore[Periods.Length];
                for (var i = 0; i < Periods.Length; i++)
                {
                    clone.Periods[i] = Periods[i]?.Clone()!;
                }
            }

            return clone;
        }
    }
}
