using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts
{
    /// <summary>
    /// Represents the possible message types for the messages sent between subscribers (consumers) and publishers.
    /// </summary>
    [DataContract]
    public enum MessageType
    {
        /// <summary>
        /// MatchStatus messages represent the small snippet of information in the match including the score, clock and who is playing.
        /// </summary>
        [EnumMember(Value = "st")]
        Status,

        /// <summary>
        /// MatchSetup messages can be used to assist in commencing/initializing an application of feeds.
        /// </summary>
        [EnumMember(Value = "se")]
        Setup,

        /// <summary>
        /// Match action messages can be used to described gameplay and events in a feed format.
        /// </summary>
        [EnumMember(Value = "ac")]
        Action,

        /// <summary>
        /// Match information messages can be used to describe more extensive match information like the stadium, match type of the playoffs.
        /// </summary>
        [EnumMember(Value = "mi")]
        MatchInformation,

        /// <summary>
        /// Team messages which contain important club information like TLA, KitStyles, team colors.
        /// </summary>
        [EnumMember(Value = "te")]
        Teams,

        /// <summary>
        /// Official information like e.g. name of the referees or assistant referees.
        /// </summary>
        [EnumMember(Value = "of")]
        Officials,

        /// <summary>
        /// Describes overall game status, final score and longer play-by-play, all in an XML format.
        /// </summary>
        [EnumMember(Value = "su")]
        Summary,

        /// <summary>
        /// Describes the full box score of a match in various participant role for various sports for match.
        /// </summary>
        [EnumMember(Value = "box")]
        BoxScore,

        /// <summary>
        /// Describes the play by play information of match for certain sports in XML.
        /// </summary>
        [EnumMember(Value = "pbp")]
        PlayByPlay,

        /// <summary>
        /// Provides match, team, and member statistics for ALTAVAN, from coverage agencies in XML format. 
        /// </summary>
        [EnumMember(Value = "cs")]
        CompetitionStatistics,

        /// <summary>
        /// Standing table for current status of teams and players/athletes.
        /// </summary>
        [EnumMember(Value = "sd")]
        Standings,

        /// <summary>
        /// Schedule of the matches with the start times and current status.
        /// </summary>
        [EnumMember(Value = "sc")]
        Schedule,
    }
}
