/*
 * Rules for a fixture: period layout, penalty shoot-outs, player count, golden goals, sin-bin and
 * warm-up times, and a custom efficiency formula kept as text.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.DataWarehouse.PreMatch.DataContracts
{
	[DataContract]
	public class Setup
    {
        [DataMember(Name = "periods")]
        public Periods Periods { get; set; }

        [DataMember(Name = "usePenaltyShootOuts")]
        public bool? UsePenaltyShootOuts { get; set; }

        [DataMember(Name = "numberOfPlayers")]
        public int? NumberOfPlayers { get; set; }

        [DataMember(Name = "goldenGoalsAllowed")]
        public bool? GoldenGoalsAllowed { get; set; }

        [DataMember(Name = "sinBinTime")]
        public int? SinBinTime { get; set; }

        [DataMember(Name = "warmupTime")]
        public int? WarmUpTime { get; set; }

        /// <summary>
        /// The formula string is only stored; nothing here evaluates it.
        /// </summary>
        [DataMember(Name = "customEfficiencyFormula")]
        public string CustomEfficiencyFormula { get; set; }
    }
}
