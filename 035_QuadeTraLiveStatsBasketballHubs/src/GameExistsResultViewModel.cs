/*
 * Carries two flags about whether a game exists, serialized through DataContract under camel-case
 * names, with both members marked required.
 */
namespace QuadeTra.LiveStats.Basketball.Hubs
{
    using Newtonsoft.Json;
    using System.Runtime.Serialization;

    [DataContract]
    public class GameExistsResultViewModel
    {
        [DataMember(Name = "isArchived", IsRequired = true)]
        public bool IsArchived { get; set; }

        [DataMember(Name = "gameExistsInStatsEngine", IsRequired = true)]
        public bool GameExistsInStatsEngine { get; set; }
    }
}
