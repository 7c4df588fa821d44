/*
 * Per-player box score line: the shared stats plus player number, offensive and defensive
 * rebounds, and plus/minus.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
    [DataContract]
    public class BoxScoreMessagePlayerStats : BoxScoreMessageStats
    {
        [DataMember(Name = "pno")]
        public long Pno { get; set; }

        [DataMember(Name = "sReboundsDefensive")]
        public int ReboundsDefensive { get; set; }

        [DataMember(Name = "sReboundsOffensive")]
        public int ReboundsOffensive { get; set; }

        [DataMember(Name = "sPlusMinusPoints")]
        public int PlusMinusPoints { get; set; }

        public BoxScoreMessagePlayerStats Clone()
        {
            // A shallow copy is enough because every member here and in the base class is a value
            // type.
            return (BoxScoreMessagePlayerStats) MemberwiseClone();
        }
    }
}
