/*
 * Adds the player number and rebound and plus-minus figures to the shared box-score statistics for
 * one player.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
{
    [DataContract]
    public class BoxScoreMessagePlayerStats : BoxScoreMessageStats
    {
        [DataMember(Name = "pno")]
        public int Pno { get; set; }

        [DataMember(Name = "sReboundsDefensive")]
        public int ReboundsDefensive { get; set; }

        [DataMember(Name = "sReboundsOffensive")]
        public int ReboundsOffensive { get; set; }

        [DataMember(Name = "sPlusMinusPoints")]
        public int PlusMinusPoints { get; set; }

        /// <summary>
        /// All members of this class and its base are ints or doubles, so a memberwise copy is
        /// fully independent.
        /// </summary>
        public BoxScoreMessagePlayerStats Clone()
        {
            return (BoxScoreMessagePlayerStats) MemberwiseClone();
        }
    }
}
