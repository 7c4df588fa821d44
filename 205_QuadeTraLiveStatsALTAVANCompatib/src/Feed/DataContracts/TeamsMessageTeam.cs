/*
 * Groups one team's data under its team number: the team's details, its player list, and a coach
 * with up to two assistant coaches.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts
{
    [DataContract]
    public class TeamsMessageTeam
    {
        [DataMember(Name = "teamNumber")]
        public int TeamNumber { get; set; }

        [DataMember(Name = "detail")]
        public TeamsMessageDetail Detail { get; set; }

        /// <summary>
        /// Players is a List rather than an array, unlike the other collections in these contracts,
        /// so entries can be added or removed after deserialization.
        /// </summary>
        [DataMember(Name = "players")]
        public List<TeamsMessagePlayer> Players { get; set; }

        [DataMember(Name = "coach")]
        public TeamsMessageMember Coach { get; set; }

        /// <summary>
        /// The wire names assistcoach1 and assistcoach2 map to AssistantCoach1 and AssistantCoach2.
        /// </summary>
        [DataMember(Name = "assistcoach1")]
        public TeamsMessageMember AssistantCoach1 { get; set; }

        [DataMember(Name = "assistcoach2")]
        public TeamsMessageMember AssistantCoach2 { get; set; }
    }
}
