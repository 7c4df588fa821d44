/*
 * Carries the live state of a match under the "status" message type: match status, current set and
 * its status, clock, possession, the teamOnLeft value and the scores.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts.Messages
{
    using System.Runtime.Serialization;
    using InVenueFeed.DataContracts;
    using InVenueFeed.Serialization.Attributes;

    [DataContract]
    [MessageType("status")]
    public class StatusMessage : MessageBase
    {
        [DataMember(Name = "status")]
        public MatchStatus Status { get; set; }

        [DataMember(Name = "gameSet")]
        public StatusMessageGameSet GameSet { get; set; }

        [DataMember(Name = "gameSetStatus")]
        public GameSetStatus GameSetStatus { get; set; }

        /// <summary>
        /// Clock stays a string, so any time parsing is left to the code that reads it.
        /// </summary>
        [DataMember(Name = "clock")]
        public string Clock { get; set; }

        [DataMember(Name = "possession")]
        public int Possession { get; set; }

        [DataMember(Name = "teamOnLeft")]
        public int teamOnLeft { get; set; }

        [DataMember(Name = "scores")]
        public Score[] Scores { get; set; }
    }
}
