/*
 * Holds a team's aggregate figures within a competition. Every JSON key carries an s prefix that
 * the C# names drop, and every field is nullable, so an absent figure reads as null rather than
 * zero. The class implements ITeamStatistics through Wins, Losses and Draws. Those three share
 * their keys with TeamStatistics, so the same figures can be read from either type through the
 * interface.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.DataWarehouse.PreMatch.DataContracts
{
	[DataContract]
	public class CompetitionStatistics : ITeamStatistics
    {
        /// <summary>
        /// Minutes is a double, unlike the integer counts, so fractional minute totals are kept.
        /// </summary>
        [DataMember(Name = "sMinutes")]
        public double? Minutes { get; set; }

        [DataMember(Name = "sGoals")]
        public int? Goals { get; set; }

        /// <summary>
        /// Each Percentage field is stored as received. No code here computes it from the
        /// neighbouring counts.
        /// </summary>
        [DataMember(Name = "sGoalsPercentage")]
        public double? GoalsPercentage { get; set; }

        [DataMember(Name = "sShots")]
        public int? Shots { get; set; }

        [DataMember(Name = "sShotsOnTarget")]
        public int? ShotsOnTarget { get; set; }

        [DataMember(Name = "sShotsOnTargetPercentage")]
        public double? ShotsOnTargetPercentage { get; set; }

        [DataMember(Name = "sFreeKicks")]
        public int? FreeKicks { get; set; }

        [DataMember(Name = "sCorners")]
        public int? Corners { get; set; }

        [DataMember(Name = "sOffsides")]
        public int? Offsides { get; set; }

        [DataMember(Name = "sPossessions")]
        public int? Possessions { get; set; }

        [DataMember(Name = "sPossessionsPercentage")]
        public double? PossessionsPercentage { get; set; }

        [DataMember(Name = "sPasses")]
        public int? Passes { get; set; }

        [DataMember(Name = "sPassesCompleted")]
        public int? PassesCompleted { get; set; }

        [DataMember(Name = "sPassingPercentage")]
        public double? PassingPercentage { get; set; }

        [DataMember(Name = "sAssists")]
        public int? Assists { get; set; }

        [DataMember(Name = "sDuels")]
        public int? Duels { get; set; }

        [DataMember(Name = "sDuelsWon")]
        public int? DuelsWon { get; set; }

        [DataMember(Name = "sDuelsLost")]
        public int? DuelsLost { get; set; }

        [DataMember(Name = "sDuelsPercentage")]
        public double? DuelsPercentage { get; set; }

        [DataMember(Name = "sClearances")]
        public int? Clearances { get; set; }

        [DataMember(Name = "sClearancesHeader")]
        public int? ClearancesHeader { get; set; }

        [DataMember(Name = "sYellowCards")]
        public int? YellowCards { get; set; }

        [DataMember(Name = "sRedCards")]
        public int? RedCards { get; set; }

        [DataMember(Name = "sCrosses")]
        public int? Crosses { get; set; }

        /// <summary>
        /// These three members satisfy ITeamStatistics. Their keys match TeamStatistics, so both
        /// types fill them from the same JSON names.
        /// </summary>
        [DataMember(Name = "sWins")]
        public int? Wins { get; set; }

        [DataMember(Name = "sLosses")]
        public int? Losses { get; set; }

        [DataMember(Name = "sDraws")]
        public int? Draws { get; set; }

        /// <summary>
        /// The C# names shorten AsGoalkeeper to AsGk while the JSON keys keep the full form, so
        /// searching for a key will not find its property name.
        /// </summary>
        [DataMember(Name = "sWinsAsGoalkeeper")]
        public int? WinsAsGk { get; set; }

        [DataMember(Name = "sLossesAsGoalkeeper")]
        public int? LossesAsGk { get; set; }

        [DataMember(Name = "sDrawsAsGoalkeeper")]
        public int? DrawsAsGk { get; set; }
    }
}
