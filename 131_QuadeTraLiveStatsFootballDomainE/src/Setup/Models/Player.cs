using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Setup.Models
{
    /// <summary>Represents a player.</summary>
    [DataContract]
    public class Player : Person
    {
        /// <summary>Gets or sets the playing number.</summary>
        /// <value>The playing number.</value>
        [DataMember(Name = "playingNumber")]
        public string PlayingNumber { get; set; }

        /// <summary>Gets or sets the playing position.</summary>
        /// <value>The playing position.</value>
        [DataMember(Name = "position")]
        public PlayingPosition? Position { get; set; }

        /// <summary>Gets or sets a value indicating whether the player is captain.</summary>
        /// <value>True if the player is captain.</value>
        [DataMember(Name = "isCaptain")]
        public bool IsCaptain { get; set; }

        /// <summary>Gets or sets a value indicating whether the player is a starter.</summary>
        /// <value>True if the player is a starter.</value>
        [DataMember(Name = "isStarter")]
        public bool IsStarter { get; set; }

        /// <summary>Gets or sets the competition statistics.</summary>
        /// <value>The competition statistics.</value>
        [DataMember(Name = "competitionStatistics")]
        public Statistics CompetitionStatistics { get; set; }
    }
}
