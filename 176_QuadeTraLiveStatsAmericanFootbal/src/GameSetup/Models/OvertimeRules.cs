/*
 * Game setup settings for overtime: snap and kickoff yard values, optional shootout settings, and
 * one GameTypeOvertimeRules entry each for default, preseason, regular season and postseason
 * games.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.GameSetup.Models
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class OvertimeRules
    {
        [DataMember(Name = "snapYards")]
        public int SnapYards { get; set; }

        [DataMember(Name = "kickoffYards")]
        public int KickoffYards { get; set; }

        /// <summary>
        /// ShootoutPeriod and ShootoutTryYards are nullable, so a setup can leave the shootout
        /// settings absent.
        /// </summary>
        [DataMember(Name = "shootoutPeriod")]
        public int? ShootoutPeriod { get; set; }

        [DataMember(Name = "shootoutTryYards")]
        public int? ShootoutTryYards { get; set; }

        /// <summary>
        /// The four GameTypeOvertimeRules references are separate members, and any of them stays
        /// null if it is never set.
        /// </summary>
        [DataMember(Name = "defaultRules")]
        public GameTypeOvertimeRules DefaultRules { get; set; }

        [DataMember(Name = "preseasonRules")]
        public GameTypeOvertimeRules PreseasonRules { get; set; }

        [DataMember(Name = "regularSeasonRules")]
        public GameTypeOvertimeRules RegularSeasonRules { get; set; }

        [DataMember(Name = "postseasonRules")]
        public GameTypeOvertimeRules PostseasonRules { get; set; }
    }
}
