/*
 * Holds the settings block of a setup message, with each property bound to an all-lowercase key
 * through its DataMember name.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts.Messages
{
    using System.Runtime.Serialization;

    [DataContract]
    public class SetupMessageSettings
    {
        [DataMember(Name = "inconference")]
        public InConference InConference { get; set; }

        [DataMember(Name = "isneutralvenue")]
        public IsNeutralVenue IsNeutralVenue { get; set; }

        /// <summary>
        /// The count and points fields are plain ints, so a key missing from the message leaves
        /// them at 0 rather than null.
        /// </summary>
        [DataMember(Name = "numberofgameset")]
        public int numberOfGameSet { get; set; }

        [DataMember(Name = "gamesetlenght")]
        public int gameSetLenght { get; set; }

        [DataMember(Name = "timeouts")]
        public int Timeouts { get; set; }

        [DataMember(Name = "substitutions")]
        public int Substitutions { get; set; }

        [DataMember(Name = "challenges")]
        public int Challenges { get; set; }

        [DataMember(Name = "pointsforwin")]
        public int pointsForWin { get; set; }

        [DataMember(Name = "pointsforwintiebreak")]
        public int pointsForWinTieBreak { get; set; }

        /// <summary>
        /// The formula is kept as raw text; nothing here checks or evaluates it.
        /// </summary>
        [DataMember(Name = "customefficiencyformula")]
        public string CustomEfficiencyFormula { get; set; }
    }
}
