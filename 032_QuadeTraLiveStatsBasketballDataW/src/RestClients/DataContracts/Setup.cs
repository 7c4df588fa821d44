using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.RestClients.DataContracts
{
    /// <summary>
    /// Rules for the game: periods, shot clock, foul limits and timeouts.
    /// </summary>
    [DataContract]
    public class Setup
    {
        [DataMember(Name = "periods")]
        public Periods Periods { get; set; }

        /// <summary>
        /// A missing shot clock reads as 0.
        /// </summary>
        [DataMember(Name = "shotClock")]
        public int ShotClock { get; set; }

        /// <summary>
        /// Foul limits read as 0 when absent.
        /// </summary>
        [DataMember(Name = "foulsPersonal")]
        public int FoulsPersonal { get; set; }

        [DataMember(Name = "foulsTechnical")]
        public int FoulsTechnical { get; set; }

        /// <summary>
        /// Defines the number of Team Fouls before awarding bonus free throws
        /// </summary>
        [DataMember(Name = "foulsBeforeBonus")]
        public int FoulsBeforeBonus { get; set; }

        /// <summary>
        /// Defined the length of the SinBin in SECONDS
        /// </summary>
        [DataMember(Name = "sinBinTime")]
        public int SinBinTime { get; set; }

        /// <summary>
        /// Defines the length of the Warmup Time in SECONDS
        /// </summary>
        [DataMember(Name = "warmupTime")]
        public int WarmupTime { get; set; }

        /// <summary>
        /// Defines the number of timeouts allowed, by period, per Team
        /// </summary>
        [DataMember(Name = "timeouts")]
        public Timeouts Timeouts { get; set; }

        /// <summary>
        /// Held as the raw formula string; it is not parsed here.
        /// </summary>
        [DataMember(Name = "customEfficiencyFormula")]
        public string CustomEfficiencyFormula { get; set; }
    }
}
