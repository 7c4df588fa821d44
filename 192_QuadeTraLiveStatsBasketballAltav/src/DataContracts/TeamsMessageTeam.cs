/*
 * Data contract for one team inside a teams message, with each property serialized under the name
 * given in its DataMember. The constructor fills every reference property with an empty object or
 * list, so a new team has no null members. Clone makes a deep copy that keeps any nulls found in
 * the source.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.DataContracts
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    [KnownType(typeof(TeamsMessageDetail))]
    [KnownType(typeof(TeamsMessageMember))]
    [KnownType(typeof(TeamsMessagePlayer))]
    public class TeamsMessageTeam
    {
        [DataMember(Name = "teamNumber")]
        public int TeamNumber { get; set; }

        [DataMember(Name = "detail")]
        public TeamsMessageDetail Detail { get; set; }

        [DataMember(Name = "players")]
        public List<TeamsMessagePlayer> Players { get; set; }

        [DataMember(Name = "coach")]
        public TeamsMessageMember Coach { get; set; }

        [DataMember(Name = "assistcoach1")]
        public TeamsMessageMember AssistantCoach1 { get; set; }

        [DataMember(Name = "assistcoach2")]
        public TeamsMessageMember AssistantCoach2 { get; set; }

        public TeamsMessageTeam()
        {
            Detail = new TeamsMessageDetail();
            Players = new List<TeamsMessagePlayer>();
            Coach = new TeamsMessageMember();
            AssistantCoach1 = new TeamsMessageMember();
            AssistantCoach2 = new TeamsMessageMember();
        }

        public TeamsMessageTeam Clone()
        {
            // MemberwiseClone copies TeamNumber and the references. Each reference is then
            // replaced with its own clone, and a null one stays null.
            var clone = (TeamsMessageTeam)MemberwiseClone();

            clone.Detail = Detail?.Clone();
            clone.Coach = Coach?.Clone();
            clone.AssistantCoach1 = AssistantCoach1?.Clone();
            clone.AssistantCoach2 = AssistantCoach2?.Clone();

            // A fresh list is used so the clone never shares the Players list. Null entries are
            // copied as null, and a null Players gives a null list with no loop iterations.
            clone.Players = Players == null ? null : new List<TeamsMessagePlayer>();
            for (var i = 0; Players != null && i < Players.Count; i++)
            {
                clone.Players.Add(Players[i]?.Clone());
            }

            return clone;
        }
    }
}
