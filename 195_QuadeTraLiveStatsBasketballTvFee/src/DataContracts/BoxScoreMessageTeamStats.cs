/*
 * Team-level box score stats: lead, scoring-run and rebound splits on top of the shared counters.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
    [DataContract]
    public class BoxScoreMessageTeamStats : BoxScoreMessageStats
    {
        [DataMember(Name = "sBenchPoints")]
        public int BenchPoints { get; set; }

        [DataMember(Name = "sBiggestLead")]
        public int BiggestLead { get; set; }

        /// <summary>
        /// The property name differs from its wire name, as TimeWithLead does below. Keep both when
        /// renaming.
        /// </summary>
        [DataMember(Name = "sBiggestScoringRun")]
        public int ScoringRun { get; set; }

        /// <summary>
        /// A double, unlike the integer counters around it.
        /// </summary>
        [DataMember(Name = "sTimeLeading")]
        public double TimeWithLead { get; set; }

        /// <summary>
        /// These splits are declared here and also in the player stats class, not in the shared
        /// base.
        /// </summary>
        [DataMember(Name = "sReboundsDefensive")]
        public int ReboundsDefensive { get; set; }

        [DataMember(Name = "sReboundsOffensive")]
        public int ReboundsOffensive { get; set; }

        [DataMember(Name = "sReboundsPersonal")]
        public int ReboundsPersonal { get; set; }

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

        /// <summary>
        /// A shallow copy is enough because every member here and in the base is a value type.
        /// </summary>
        public BoxScoreMessageTeamStats Clone()
        {
            return (BoxScoreMessageTeamStats) MemberwiseClone();
        }
    }
}
