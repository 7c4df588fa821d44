/*
 * Team member entry for UpdatePlayersCommand; adds a playing number, position, captain and starter
 * flags, and optional competition statistics to Person.
 */
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Setup
{
    [DataContract]
    public class Player : Person
    {
        /// <summary>
        /// The only required member here; a string that is null until set.
        /// </summary>
        [DataMember(IsRequired = true, Name = "playingNumber")]
        public string PlayingNumber { get; set; } = null!;

        [DataMember(IsRequired = false, Name = "position")]
        public PlayingPosition? Position { get; set; }

        /// <summary>
        /// Both flags read as false when omitted.
        /// </summary>
        [DataMember(IsRequired = false, Name = "isCaptain")]
        public bool IsCaptain { get; set; }

        [DataMember(IsRequired = false, Name = "isStarter")]
        public bool IsStarter { get; set; }

        [DataMember(IsRequired = false, Name = "competitionStatistics")]
        public Statistics? CompetitionStatistics { get; set; }
    }
}
