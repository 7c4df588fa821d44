using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts
{
    /// <summary>
    /// Statistics shared by the team and player box score entries.
    /// </summary>
    [DataContract]
    public class BoxScoreMessageStats
    {
        [DataMember(Name = "sAssists")]
        public int Assists { get; set; }

        [DataMember(Name = "sBlocks")]
        public int Blocks { get; set; }

        [DataMember(Name = "sFastBreakPointsMade")]
        public int FastBreakPointsMade { get; set; }

        [DataMember(Name = "sFieldGoalsAttempted")]
        public int FieldGoalsAttempted { get; set; }

        [DataMember(Name = "sFieldGoalsMade")]
        public int FieldGoalsMade { get; set; }

        /// <summary>
        /// This is a double, unlike the made and attempted counts. Nothing here derives it from
        /// FieldGoalsMade and FieldGoalsAttempted, so it carries whatever value the builder of the
        /// message sets.
        /// </summary>
        [DataMember(Name = "sFieldGoalsPercentage")]
        public double FieldGoalsPercentage { get; set; }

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
        /// Minutes is a double, so playing time is not limited to whole minutes.
        /// </summary>
        [DataMember(Name = "sMinutes")]
        public double Minutes { get; set; }

        [DataMember(Name = "sPoints")]
        public int Points { get; set; }

        [DataMember(Name = "sPointsInThePaintMade")]
        public int PointsInThePaintMade { get; set; }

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

        [DataMember(Name = "sPointsFromTurnovers")]
        public int PointsFromTurnovers { get; set; }
    }

    /// <summary>
    /// Team entry: it adds the lead and tie figures, bench points and the team-level rebound,
    /// turnover and foul counts to the shared statistics.
    /// </summary>
    [DataContract]
    public class BoxScoreMessageTeamStats : BoxScoreMessageStats
    {
        [DataMember(Name = "sBenchPoints")]
        public int BenchPoints { get; set; }

        [DataMember(Name = "sBiggestLead")]
        public int BiggestLead { get; set; }

        /// <summary>
        /// TimeLeading is a double like Minutes, so it is not limited to whole units.
        /// </summary>
        [DataMember(Name = "sTimeLeading")]
        public double TimeLeading { get; set; }

        [DataMember(Name = "sLeadChanges")]
        public int LeadChanges { get; set; }

        [DataMember(Name = "sTimesTied")]
        public int TimesTied { get; set; }

        [DataMember(Name = "sReboundsDefensive")]
        public int ReboundsDefensive { get; set; }

        [DataMember(Name = "sReboundsOffensive")]
        public int ReboundsOffensive { get; set; }

        /// <summary>
        /// ReboundsTeamDefensive, ReboundsTeamOffensive and ReboundsTeam are separate members, so
        /// nothing in this type makes the last one equal the sum of the other two.
        /// </summary>
        [DataMember(Name = "sReboundsTeamDefensive")]
        public int ReboundsTeamDefensive { get; set; }

        [DataMember(Name = "sReboundsTeamOffensive")]
        public int ReboundsTeamOffensive { get; set; }

        [DataMember(Name = "sReboundsTeam")]
        public int ReboundsTeam { get; set; }

        [DataMember(Name = "sTurnoversTeam")]
        public int TurnoversTeam { get; set; }

        [DataMember(Name = "sFoulsTeam")]
        public int FoulsTeam { get; set; }
    }

    /// <summary>
    /// Player entry: the shared statistics plus the player's number and rebound split.
    /// </summary>
    [DataContract]
    public class BoxScoreMessagePlayerStats : BoxScoreMessageStats
    {
        /// <summary>
        /// Identifies the player within the team's Players array.
        /// </summary>
        [DataMember(Name = "pno")]
        public int Pno { get; set; }

        [DataMember(Name = "sReboundsDefensive")]
        public int ReboundsDefensive { get; set; }

        [DataMember(Name = "sReboundsOffensive")]
        public int ReboundsOffensive { get; set; }
    }
}
