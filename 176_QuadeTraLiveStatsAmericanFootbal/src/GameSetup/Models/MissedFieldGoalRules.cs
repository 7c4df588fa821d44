/*
 * Game setup settings for missed field goals: whether the next line of scrimmage is measured from
 * the holder's position, and a minimum yard value for it.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.GameSetup.Models
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class MissedFieldGoalRules
    {
        [DataMember(Name = "isNextLineOfScrimmageCalculatedFromHolderPosition")]
        public bool IsNextLineOfScrimmageCalculatedFromHolderPosition { get; set; }

        [DataMember(Name = "minimumNextLineOfScrimmageYards")]
        public int MinimumNextLineOfScrimmageYards { get; set; }
    }
}
