/*
 * Holds the shared box-score statistics as a data contract, each one written under an explicit
 * "s"-prefixed JSON key. Renaming a property therefore leaves the wire format unchanged, while
 * changing a Name breaks clients that read the key. Counts are ints. Efficiency, percentages and
 * minutes are doubles, stored as assigned with no rounding or range check here.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
{
    [DataContract]
    public class BoxScoreMessageStats
    {
        /// <summary>
        /// Every member is a value type, which is what lets subclasses copy themselves with
        /// MemberwiseClone. Adding a reference-type member would make such copies share it.
        /// </summary>
        [DataMember(Name = "sAssists")]
        public int Assists { get; set; }

        [DataMember(Name = "sBlocks")]
        public int Blocks { get; set; }

        [DataMember(Name = "sBlocksReceived")]
        public int BlocksReceived { get; set; }

        /// <summary>
        /// A double, unlike the counts, so fractional values go through unchanged.
        /// </summary>
        [DataMember(Name = "sEfficiency")]
        public double Efficiency { get; set; }

        /// <summary>
        /// The fast-break, paint and second-chance figures each have two separate keys, and each
        /// key is set and written on its own; nothing here keeps them in step.
        /// </summary>
        [DataMember(Name = "sFastBreakPointsMade")]
        public int FastBreakPointsMade { get; set; }

        [DataMember(Name = "sFieldGoalsAttempted")]
        public int FieldGoalsAttempted { get; set; }

        [DataMember(Name = "sFieldGoalsMade")]
        public int FieldGoalsMade { get; set; }

        /// <summary>
        /// Percentages are not computed from the made and attempted counts here. Whatever the
        /// caller assigns is written.
        /// </summary>
        [DataMember(Name = "sFieldGoalsPercentage")]
        public double FieldGoalsPercentage { get; set; }

        [DataMember(Name = "sFoulsOn")]
        public int FoulsOn { get; set; }

        [DataMember(Name = "sFoulsPersonal")]
        public int FoulsPersonal { get; set; }

        [DataMember(Name = "sFoulsTechnical")]
        public int FoulsTechnical { get; set; }

        [DataMember(Name = "sFreeThrowsAttempted")]
        public int FreeThrowsAttempted { get; set; }

        [DataMember(Name = "sFreeThrowsMade")]
        public int FreeThrowsMade { get; set; }

        [DataMember(Name = "sFreeThrowsPercentage")]
        public double FreeThrowsPercentage { get; set; }

        /// <summary>
        /// A double, so part minutes are kept.
        /// </summary>
        [DataMember(Name = "sMinutes")]
        public double Minutes { get; set; }

        [DataMember(Name = "sPoints")]
        public int Points { get; set; }

        [DataMember(Name = "sPointsFastBreak")]
        public int PointsFastBreak { get; set; }

        [DataMember(Name = "sPointsInThePaint")]
        public int PointsInThePaint { get; set; }

        [DataMember(Name = "sPointsInThePaintMade")]
        public int PointsInThePaintMade { get; set; }

        [DataMember(Name = "sPointsSecondChance")]
        public int PointsSecondChance { get; set; }

        [DataMember(Name = "sSecondChancePointsMade")]
        public int SecondChancePointsMade { get; set; }

        [DataMember(Name = "sReboundsTotal")]
        public int ReboundsTotal { get; set; }

        [DataMember(Name = "sSteals")]
        public int Steals { get; set; }

        [DataMember(Name = "sThreePointersAttempted")]
        public int ThreePointersAttempted { get; set; }

        [DataMember(Name = "sThreePointersMade")]
        public int ThreePointersMade { get; set; }

        [DataMember(Name = "sThreePointersPercentage")]
        public double ThreePointersPercentage { get; set; }

        [DataMember(Name = "sTurnovers")]
        public int Turnovers { get; set; }

        [DataMember(Name = "sTwoPointersAttempted")]
        public int TwoPointersAttempted { get; set; }

        [DataMember(Name = "sTwoPointersMade")]
        public int TwoPointersMade { get; set; }

        [DataMember(Name = "sTwoPointersPercentage")]
        public double TwoPointersPercentage { get; set; }

        [DataMember(Name = "sPointsFromTurnovers")]
        public int PointsFromTurnovers { get; set; }
    }
}
