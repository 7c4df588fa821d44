/*
 * Abstract set of competition statistics shared by team and player entries. It adds foul
 * categories and a games count beyond the box score counters.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
    /// <summary>
    /// Every member is a value type, so the subclasses' MemberwiseClone copies are complete. Zero
    /// values are always serialized because no member sets EmitDefaultValue to false.
    /// </summary>
    [DataContract]
    public abstract class CompetitionStatisticsMessageStatistics
    {
        [DataMember(Name = "sAssists")]
        public int Assists { get; set; }

        [DataMember(Name = "sBlocks")]
        public int Blocks { get; set; }

        [DataMember(Name = "sBlocksReceived")]
        public int BlocksReceived { get; set; }

        [DataMember(Name = "sReboundsTotal")]
        public int ReboundsTotal { get; set; }

        [DataMember(Name = "sReboundsOffensive")]
        public int ReboundsOffensive { get; set; }

        [DataMember(Name = "sReboundsDefensive")]
        public int ReboundsDefensive { get; set; }

        /// <summary>
        /// Total, personal and offensive fouls are three independent members. Nothing here derives
        /// one from the others.
        /// </summary>
        [DataMember(Name = "sFoulsTotal")]
        public int FoulsTotal { get; set; }

        [DataMember(Name = "sFoulsPersonal")]
        public int FoulsPersonal { get; set; }

        [DataMember(Name = "sFoulsOffensive")]
        public int FoulsOffensive { get; set; }

        [DataMember(Name = "sFoulsOn")]
        public int FoulsOn { get; set; }

        /// <summary>
        /// Number of games the statistics cover.
        /// </summary>
        [DataMember(Name = "sGames")]
        public int Games { get; set; }

        [DataMember(Name = "sSteals")]
        public int Steals { get; set; }

        [DataMember(Name = "sTurnovers")]
        public int Turnovers { get; set; }

        [DataMember(Name = "sTwoPointersMade")]
        public int TwoPointersMade { get; set; }

        [DataMember(Name = "sTwoPointersAttempted")]
        public int TwoPointersAttempted { get; set; }

        [DataMember(Name = "sThreePointersMade")]
        public int ThreePointersMade { get; set; }
        
        [DataMember(Name = "sThreePointersAttempted")]
        public int ThreePointersAttempted { get; set; }

        [DataMember(Name = "sPoints")]
        public int Points { get; set; }

        /// <summary>
        /// Minutes, efficiency and the percentages below are doubles. Their values are supplied
        /// from outside and not computed here.
        /// </summary>
        [DataMember(Name = "sMinutes")]
        public double Minutes { get; set; }

        [DataMember(Name = "sFreeThrowsMade")]
        public int FreeThrowsMade { get; set; }

        [DataMember(Name = "sFreeThrowsAttempted")]
        public int FreeThrowsAttempted { get; set; }

        [DataMember(Name = "sFieldGoalsAttempted")]
        public int FieldGoalsAttempted { get; set; }

        [DataMember(Name = "sFieldGoalsMade")]
        public int FieldGoalsMade { get; set; }

        [DataMember(Name = "sEfficiency")]
        public double Efficiency { get; set; }
        [DataMember(Name = "sFieldGoalsPercentage")]
        public double FieldGoalsPercentage { get; set; }

        [DataMember(Name = "sFreeThrowsPercentage")]
        public double FreeThrowsPercentage { get; set; }

        [DataMember(Name = "sThreePointersPercentage")]
        public double ThreePointersPercentage { get; set; }

        [DataMember(Name = "sTwoPointersPercentage")]
        public double TwoPointersPercentage { get; set; }
    }
}
