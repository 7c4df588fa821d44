using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Setup.Models
{
    /// <summary>Represents the statistics of a player in a competition.</summary>
    [DataContract]
    public class Statistics
    {
        /// <summary>Gets or sets the goals.</summary>
        /// <value>The goals.</value>
        [DataMember(Name = "goals")]
        public int Goals { get; set; }

        /// <summary>Gets or sets the wins.</summary>
        /// <value>The wins.</value>
        [DataMember(Name = "wins")]
        public int Wins { get; set; }

        /// <summary>Gets or sets the draws.</summary>
        /// <value>The draws.</value>
        [DataMember(Name = "draws")]
        public int Draws { get; set; }

        /// <summary>Gets or sets the losses.</summary>
        /// <value>The losses.</value>
        [DataMember(Name = "losses")]
        public int Losses { get; set; }

        /// <summary>Gets or sets the wins as goalkeeper.</summary>
        /// <value>The wins as goalkeeper.</value>
        [DataMember(Name = "winsAsGk")]
        public int WinsAsGk { get; set; }

        /// <summary>Gets or sets the draws as goalkeeper.</summary>
        /// <value>The draws as goalkeeper.</value>
        [DataMember(Name = "drawsAsGk")]
        public int DrawsAsGk { get; set; }

        /// <summary>Gets or sets the losses as goalkeeper.</summary>
        /// <value>The losses as goalkeeper.</value>
        [DataMember(Name = "lossesAsGk")]
        public int LossesAsGk { get; set; }
    }
}
