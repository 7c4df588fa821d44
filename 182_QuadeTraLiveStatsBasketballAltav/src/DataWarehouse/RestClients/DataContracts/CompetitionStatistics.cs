/*
 * Holds one set of statistic totals exactly as the JSON carries them; Player.CompetitionStatistics
 * refers to one instance. Counts are ints, while minutes, efficiency and the four percentages are
 * decimals, so fractional values are kept without rounding. Nothing here computes, checks or
 * relates the values: each property is filled only from the JSON key named in its DataMember
 * attribute.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.RestClients.DataContracts
{
    [DataContract]
    public class CompetitionStatistics
    {
        /// <summary>
        /// Every member is a non-nullable value type. A key missing from the JSON leaves 0, but an
        /// explicit JSON null makes Json.NET fail the whole read rather than store 0.
        /// </summary>
        [DataMember(Name = "sAssists")]
        public int SAssists { get; set; }

        [DataMember(Name = "sBlocks")]
        public int SBlocks { get; set; }

        [DataMember(Name = "sBlocksReceived")]
        public int SBlocksReceived { get; set; }

        [DataMember(Name = "sReboundsTotal")]
        public int SReboundsTotal { get; set; }

        [DataMember(Name = "sReboundsOffensive")]
        public int SReboundsOffensive { get; set; }

        [DataMember(Name = "sReboundsDefensive")]
        public int SReboundsDefensive { get; set; }

        [DataMember(Name = "sFoulsTotal")]
        public int SFoulsTotal { get; set; }

        [DataMember(Name = "sFoulsPersonal")]
        public int SFoulsPersonal { get; set; }

        [DataMember(Name = "sFoulsOffensive")]
        public int SFoulsOffensive { get; set; }

        [DataMember(Name = "sFoulsOn")]
        public int SFoulsOn { get; set; }

        [DataMember(Name = "sGames")]
        public int SGames { get; set; }

        [DataMember(Name = "sSteals")]
        public int SSteals { get; set; }

        [DataMember(Name = "sTurnovers")]
        public int STurnovers { get; set; }

        [DataMember(Name = "sTwoPointersMade")]
        public int STwoPointersMade { get; set; }

        [DataMember(Name = "sTwoPointersAttempted")]
        public int STwoPointersAttempted { get; set; }

        [DataMember(Name = "sThreePointersMade")]
        public int SThreePointersMade { get; set; }

        [DataMember(Name = "sThreePointersAttempted")]
        public int SThreePointersAttempted { get; set; }

        [DataMember(Name = "sPoints")]
        public int SPoints { get; set; }

        /// <summary>
        /// Decimal rather than int, so a fractional minute value survives the read unchanged.
        /// </summary>
        [DataMember(Name = "sMinutes")]
        public decimal SMinutes { get; set; }

        [DataMember(Name = "sFreeThrowsMade")]
        public int SFreeThrowsMade { get; set; }

        [DataMember(Name = "sFreeThrowsAttempted")]
        public int SFreeThrowsAttempted { get; set; }

        /// <summary>
        /// Stored as sent, separately from the two- and three-pointer totals; no property here is
        /// derived from any other.
        /// </summary>
        [DataMember(Name = "sFieldGoalsAttempted")]
        public int SFieldGoalsAttempted { get; set; }

        [DataMember(Name = "sFieldGoalsMade")]
        public int SFieldGoalsMade { get; set; }

        [DataMember(Name = "sEfficiency")]
        public decimal SEfficiency { get; set; }

        [DataMember(Name = "sPlusMinusPoints")]
        public int SPlusMinusPoints { get; set; }

        /// <summary>
        /// Read as given rather than worked out from the made and attempted counts, so they keep
        /// whatever scale the feed uses.
        /// </summary>
        [DataMember(Name = "sFieldGoalsPercentage")]
        public decimal SFieldGoalsPercentage { get; set; }

        [DataMember(Name = "sFreeThrowsPercentage")]
        public decimal SFreeThrowsPercentage { get; set; }

        [DataMember(Name = "sThreePointersPercentage")]
        public decimal SThreePointersPercentage { get; set; }

        [DataMember(Name = "sTwoPointersPercentage")]
        public decimal STwoPointersPercentage { get; set; }
    }
}
