/*
 * A roster player with shirt number, position, starter and captain flags and in-game counters.
 * IsEmpty extends the base check, and UpdatePlayerGameDetails merges live counters from another
 * instance.
 */
using System.Diagnostics;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models
{
    [DataContract]
    [DebuggerDisplay("Id ={Id}, PlayingNumber={PlayingNumber}, Name={Name} {Surname}")]
    public class Player : TeamMember
    {
        [DataMember(IsRequired = true, Name = "playingNumber")]
        public string PlayingNumber { get; set; }

        [DataMember(IsRequired = false, Name = "position")]
        public PlayingPosition? Position { get; set; }

        [DataMember(Name = "isStarter", IsRequired = true)]
        public bool IsStarter { get; set; }

        [DataMember(Name = "isCaptain", IsRequired = true)]
        public bool IsCaptain { get; set; }

        [DataMember(Name = "wasSubstitutedOut", IsRequired = true)]
        public bool WasSubstitutedOut { get; set; }

        [DataMember(Name = "isInjured", IsRequired = false)]
        public bool IsInjured { get; set; }

        [DataMember(Name = "goalsScored", IsRequired = true)]
        public int GoalsScored { get; set; }

        [DataMember(Name = "competitionStatistics", IsRequired = false)]
        public Statistics CompetitionStatistics { get; set; }

        /// <summary>
        /// Also requires no position, no captain or starter flag and a blank PlayingNumber. Goals,
        /// injury, substitution and statistics are not checked here, so a player with 2 goals and
        /// nothing else set still counts as empty.
        /// </summary>
        internal override bool IsEmpty()
        {
            return base.IsEmpty() &&
                   !Position.HasValue &&
                   !IsCaptain &&
                   !IsStarter &&
                   string.IsNullOrWhiteSpace(PlayingNumber) &&
                   string.IsNullOrWhiteSpace(ExternalId);
        }

        /// <summary>
        /// Copies only the card, goal, injury and substitution values. Identity, number, position
        /// and roster flags stay unchanged. A null argument throws NullReferenceException.
        /// </summary>
        public void UpdatePlayerGameDetails(Player playerGameDetails)
        {
            RedCardsCount = playerGameDetails.RedCardsCount;
            WasSubstitutedOut = playerGameDetails.WasSubstitutedOut;
            IsInjured = playerGameDetails.IsInjured;
            GoalsScored = playerGameDetails.GoalsScored;
            YellowCardsCount = playerGameDetails.YellowCardsCount;
        }     
    }
}
