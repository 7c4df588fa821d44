/*
 * Game rules for a fixture: period structure, shot clock, personal and technical foul limits,
 * fouls before bonus, sin-bin and warm-up times, timeouts and an optional custom efficiency
 * formula.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.RestClients.DataContracts
{
    [DataContract]
    public class Setup
    {
        [DataMember(Name = "periods")]
        public Periods Periods { get; set; }

        /// <summary>
        /// Integer settings default to 0 when their keys are absent, so a 0 can stand either for a
        /// real zero or for missing data.
        /// </summary>
        [DataMember(Name = "shotClock")]
        public int ShotClock { get; set; }

        [DataMember(Name = "foulsPersonal")]
        public int FoulsPersonal { get; set; }

        [DataMember(Name = "foulsTechnical")]
        public int FoulsTechnical { get; set; }

        [DataMember(Name = "foulsBeforeBonus")]
        public int FoulsBeforeBonus { get; set; }

        [DataMember(Name = "sinBinTime")]
        public int SinBinTime { get; set; }

        [DataMember(Name = "warmupTime")]
        public int WarmupTime { get; set; }

        [DataMember(Name = "timeouts")]
        public Timeouts Timeouts { get; set; }

        /// <summary>
        /// Kept as an uninterpreted string; nothing here parses or evaluates it.
        /// </summary>
        [DataMember(Name = "customEfficiencyFormula")]
        public string CustomEfficiencyFormula { get; set; }
    }
}
