/*
 * Data contract for one team in the teams message: its number, detail, player list, head coach and
 * two assistant coaches. The constructor fills every reference member with an empty object, so a
 * new team serializes without nulls. Clone copies the detail, each staff member and each player.
 * The copy and the source can then be edited separately.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
{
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

        /// <summary>
        /// The wire names "assistcoach1" and "assistcoach2" are all lower case, which differs from
        /// the property names.
        /// </summary>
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
            var c = (TeamsMessageTeam)MemberwiseClone();
            // Each staff member and the detail are cloned one by one, and a null member stays null
            // in the copy.
            c.Detail = Detail?.Clone();
            c.Coach = Coach?.Clone();
            c.AssistantCoach1 = AssistantCoach1?.Clone();
            c.AssistantCoach2 = AssistantCoach2?.Clone();
            // A new list is built because MemberwiseClone would share the list; a null list
            // stays null.
            c.Players = Players == null ? null : new List<TeamsMessagePlayer>();
            // The null check in the condition skips the loop when Players is null. Null entries in
            // the list are copied as null.
            for (int i = 0; Players != null && i < Players.Count; i++)
            {
                c.Players.Add(Players[i]?.Clone());
            }
            return c;
        }
    }
}
