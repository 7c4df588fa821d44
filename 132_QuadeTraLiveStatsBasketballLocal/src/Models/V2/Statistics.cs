/*
 * Holds a set of basketball statistics: assists, blocks, rebounds, fouls, games, steals,
 * turnovers, made and attempted shots by type, points, minutes, efficiency, plus-minus and
 * shooting percentages. Every member is a non-nullable int or decimal, so a missing key reads as 0
 * and cannot be told apart from a real zero. Nothing is computed here, and every value is kept
 * exactly as read.
 */
using System.Runtime.Serialization;

// ReSharper disable once CheckNamespace
namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2
{
    [DataContract]
    public class Statistics
    {
        [DataMember(Name = "assists")]
        public int Assists { get; set; }

        [DataMember(Name = "blocks")]
        public int Blocks { get; set; }

        [DataMember(Name = "blocksReceived")]
        public int BlocksReceived { get; set; }

        /// <summary>
        /// Total rebounds are stored alongside the offensive and defensive counts, not summed from
        /// them.
        /// </summary>
        [DataMember(Name = "reboundsTotal")]
        public int ReboundsTotal { get; set; }

        [DataMember(Name = "reboundsOffensive")]
        public int ReboundsOffensive { get; set; }

        [DataMember(Name = "reboundsDefensive")]
        public int ReboundsDefensive { get; set; }

        [DataMember(Name = "foulsTotal")]
        public int FoulsTotal { get; set; }

        [DataMember(Name = "foulsPersonal")]
        public int FoulsPersonal { get; set; }

        [DataMember(Name = "foulsOffensive")]
        public int FoulsOffensive { get; set; }

        [DataMember(Name = "foulsOn")]
        public int FoulsOn { get; set; }

        [DataMember(Name = "games")]
        public int Games { get; set; }

        [DataMember(Name = "steals")]
        public int Steals { get; set; }

        [DataMember(Name = "turnovers")]
        public int Turnovers { get; set; }

        [DataMember(Name = "twoPointersMade")]
        public int TwoPointersMade { get; set; }

        [DataMember(Name = "twoPointersAttempted")]
        public int TwoPointersAttempted { get; set; }

        [DataMember(Name = "threePointersMade")]
        public int ThreePointersMade { get; set; }

        [DataMember(Name = "threePointersAttempted")]
        public int ThreePointersAttempted { get; set; }

        [DataMember(Name = "points")]
        public int Points { get; set; }

        /// <summary>
        /// A decimal, so part minutes such as 12.5 are kept.
        /// </summary>
        [DataMember(Name = "minutes")]
        public decimal Minutes { get; set; }

        [DataMember(Name = "freeThrowsMade")]
        public int FreeThrowsMade { get; set; }

        [DataMember(Name = "freeThrowsAttempted")]
        public int FreeThrowsAttempted { get; set; }

        /// <summary>
        /// Field goal counts are separate members too, not summed from the two- and three-pointer
        /// counts.
        /// </summary>
        [DataMember(Name = "fieldGoalsAttempted")]
        public int FieldGoalsAttempted { get; set; }

        [DataMember(Name = "fieldGoalsMade")]
        public int FieldGoalsMade { get; set; }

        [DataMember(Name = "efficiency")]
        public decimal Efficiency { get; set; }

        [DataMember(Name = "plusMinusPoints")]
        public int PlusMinusPoints { get; set; }

        /// <summary>
        /// The four percentages are separate stored values; none is recomputed from the made and
        /// attempted counts, so changing a count leaves its percentage unchanged.
        /// </summary>
        [DataMember(Name = "fieldGoalsPercentage")]
        public decimal FieldGoalsPercentage { get; set; }

        [DataMember(Name = "freeThrowsPercentage")]
        public decimal FreeThrowsPercentage { get; set; }

        [DataMember(Name = "threePointersPercentage")]
        public decimal ThreePointersPercentage { get; set; }

        [DataMember(Name = "twoPointersPercentage")]
        public decimal TwoPointersPercentage { get; set; }
    }
}
