/*
 * Data contract for one team in a teams message: its number, detail, players, coach and two
 * assistant coaches, each serialized under the member name its DataMember gives. A new instance
 * has every reference member set to an empty object. Clone builds a copy by calling Clone on each
 * member.
 */
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
    [System.Runtime.Serialization.DataContract]
    [System.Runtime.Serialization.KnownType(typeof(TeamsMessageDetail))]
    [System.Runtime.Serialization.KnownType(typeof(TeamsMessageMember))]
    [System.Runtime.Serialization.KnownType(typeof(TeamsMessagePlayer))]
    public class TeamsMessageTeam
    {
        [System.Runtime.Serialization.DataMember(Name = "teamNumber")]
        public int TeamNumber { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "detail")]
        public TeamsMessageDetail Detail { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "players")]
        public List<TeamsMessagePlayer> Players { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "coach")]
        public TeamsMessageMember Coach { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "assistcoach1")]
        public TeamsMessageMember AssistantCoach1 { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "assistcoach2")]
        public TeamsMessageMember AssistantCoach2 { get; set; }

        /// <summary>
        /// Starts with empty objects instead of nulls, so a new team can be filled in without null
        /// checks.
        /// </summary>
        public TeamsMessageTeam()
        {
            Detail = new TeamsMessageDetail();
            Players = new List<TeamsMessagePlayer>();
            Coach = new TeamsMessageMember();
            AssistantCoach1 = new TeamsMessageMember();
            AssistantCoach2 = new TeamsMessageMember();
        }

        /// <summary>
        /// MemberwiseClone copies TeamNumber, then each reference member is replaced by its own
        /// Clone with nulls kept as nulls. The player list is rebuilt item by item, so the copy
        /// never shares the source's list, and a null player stays null.
        /// </summary>
        public TeamsMessageTeam Clone()
        {
            var t = (TeamsMessageTeam)MemberwiseClone();
            t.Detail = Detail?.Clone();
            t.Coach = Coach?.Clone();
            t.AssistantCoach1 = AssistantCoach1?.Clone();
            t.AssistantCoach2 = AssistantCoach2?.Clone();
            t.Players = Players == null ? null : new List<TeamsMessagePlayer>();
            for (int i = 0; Players != null && i < Players.Count; ++i)
                t.Players.Add(Players[i]?.Clone());
            return t;
        }
    }
}
