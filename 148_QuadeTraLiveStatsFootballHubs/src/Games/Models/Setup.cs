using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Formations;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models
{
    /// <summary>
    /// Setup data for a football game
    /// </summary>
    [DataContract]
    public class Setup
    {
        /// <summary>
        /// Game details
        /// </summary>
        [DataMember(IsRequired = true, Name = "gameDetails")]
        public GameDetails GameDetails { get; set; }

        /// <summary>
        /// Officials in the game
        /// </summary>
        [DataMember(Name = "officials")]
        public Official[] Officials { get; set; }

        /// <summary>
        /// Statisticians for the game
        /// </summary>
        [DataMember(Name = "statisticians")]
        public Statistician[] Statisticians { get; set; }

        /// <summary>
        /// Rules for the game
        /// </summary>
        [DataMember(IsRequired = true, Name = "rules")]
        public Rules Rules { get; set; }

        /// <summary>
        /// Team One
        /// </summary>
        [DataMember(IsRequired = true, Name = "team1")]
        public Team TeamOne { get; set; }

        /// <summary>
        /// Team Two
        /// </summary>
        [DataMember(IsRequired = true, Name = "team2")]
        public Team TeamTwo { get; set; }
        
        /// <summary>
        /// Team One Players
        /// </summary>
        [DataMember(IsRequired = true, Name = "team1Players")]
        public Player[] TeamOnePlayers { get; set; }
        
        /// <summary>
        /// Team Two Players
        /// </summary>
        [DataMember(IsRequired = true, Name = "team2Players")]
        public Player[] TeamTwoPlayers { get; set; }

        /// <summary>
        /// Team One Formation
        /// </summary>
        [DataMember(IsRequired = true, Name = "team1Formation")]
        public TeamFormation TeamOneFormation { get; set; }

        /// <summary>
        /// Team Two Formation
        /// </summary>
        [DataMember(IsRequired = true, Name = "team2Formation")]
        public TeamFormation TeamTwoFormation { get; set; }
    }
}
