/*
 * Lists the scoreboard pages, with EnumMember values fixing the lowercase names used in data
 * contract serialization.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Scoreboard
{
    [DataContract]
    public enum ScoreboardPage
    {
        /// <summary>
        /// As the first member, None is the enum's default value of zero.
        /// </summary>
        [EnumMember(Value = "none")]
        None,

        [EnumMember(Value = "players")]
        Players,

        [EnumMember(Value = "teams")]
        Teams,

        [EnumMember(Value = "leaders")]
        Leaders
    }
}
