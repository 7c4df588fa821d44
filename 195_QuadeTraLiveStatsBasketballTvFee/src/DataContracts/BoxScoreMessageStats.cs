/*
 * Base set of box score counters and rates serialized under names prefixed with "s". Player and
 * team stats each extend it with their own members.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
    /// <summary>
    /// None of these members sets EmitDefaultValue to false, so zero values still appear in the
    /// output. Nothing here computes the percentages, efficiency or minutes; they arrive already
    /// set. Wire names map to property names one to one.
    /// </summary>
    [DataContract]
    public class BoxScoreMessageStats
    {
        [DataMember(Name = "sAssists")]
        public int Assists { get; set; }

        [DataMember(Name = "sBlocks")]
        public int Blocks { get; set; }

        [DataMember(Name = "sBlocksReceived")]
        public int BlocksReceived { get; set; }

        [DataMember(Name = "sEfficiency")]
        public double Efficiency { get; set; }

        /// <summary>
        /// This and PointsFastBreak are separate members with separate wire names. Nothing in this
        /// class links them.
        /// </summary>
        [DataMember(Name = "sFastBreakPointsMade")]
        public int FastBreakPointsMade { get; set; }

        [DataMember(Name = "sFieldGoalsAttempted")]
        public int FieldGoalsAttempted { get; set; }

        [DataMember(Name = "sFieldGoalsMade")]
        public int FieldGoalsMade { get; set; }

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

        [DataMember(Name = "sMinutes")]
        public double Minutes { get; set; }

        [DataMember(Name = "sPoints")]
        public int Points { get; set; }

        [DataMember(Name = "sPointsFastBreak")]
        public int PointsFastBreak { get; set; }

        [DataMember(Name = "sPointsInThePaint")]
        public int PointsInThePaint { get; set; }

        /// <summary>
        /// Likewise kept apart from PointsInThePaint, and SecondChancePointsMade from
        /// PointsSecondChance below.
        /// </summary>
        [DataMember(Name = "sPointsInThePaintMade")]
        public int PointsInThePaintMade { get; set; }

        [DataMember(Name = "sPointsSecondChance")]
        public int PointsSecondChance { get; set; }

        [DataMember(Name = "sSecondChancePointsMade")]
        public int SecondChancePointsMade { get; set; }

        /// <summary>
        /// Rebounds are given here only as a total. The offensive and defensive splits are declared
        /// again in each subclass.
        /// </summary>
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
