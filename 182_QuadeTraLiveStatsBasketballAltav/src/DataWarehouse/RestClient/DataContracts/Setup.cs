using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts
{
    // ReSharper disable once ClassNeverInstantiated.Global
    [DataContract]
    public class Setup
    {
        /// <summary>
        /// Match rules configured for the competition, used to set up a game.
        /// </summary>
        [DataMember(Name = "periods")]
        public Periods Periods { get; set; }

        /// <summary>
        /// Shotclock duration in seconds, equals to 0 if not used for this competition
        /// </summary>
        [DataMember(Name = "shotClock")]
        public int ShotClock { get; set; }

        /// <summary>
        ///Max number of personal fouls
        /// </summary>
        [DataMember(Name = "foulsPersonal")]
        public int FoulsPersonal { get; set; }

        /// <summary>
        ///Max number of technical fouls
        /// </summary>
        [DataMember(Name = "foulsTechnical")]
        public int FoulsTechnical { get; set; }

        /// <summary>
        /// Number of fouls a team can commit within a period before foul shots
        /// </summary>
        [DataMember(Name = "foulsBeforeBonus")]
        public int FoulsBeforeBonus { get; set; }

        /// <summary>
        /// Duration of penalty in seconds
        /// </summary>
        [DataMember(Name = "sinBinTime")]
        public int SinBinTime { get; set; }

        /// <summary>
        /// Duration of warm up in seconds
        /// </summary>
        [DataMember(Name = "warmupTime")]
        public int WarmupTime { get; set; }

        /// <summary>
        /// Timeouts configuration of the competition
        /// </summary>
        [DataMember(Name = "timeouts")]
        public Timeouts Timeouts { get; set; }
        
        /// <summary>
        /// The efficiency formula that was configured for the competition in used at Dashboard.
        /// </summary>
        [DataMember(Name = "customEfficiencyFormula")]
        public string CustomEfficiencyFormula { get; set; }
    }
}
