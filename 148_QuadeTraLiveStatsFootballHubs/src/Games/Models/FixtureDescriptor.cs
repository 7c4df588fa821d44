/*
 * Identifies a fixture for clients. IsSetupAutomatically has no setter and is computed from the
 * format of Id on every read, so it always follows Id.
 */
using QuadeTra.LiveStats.Core;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models
{
    [DataContract]
    public class FixtureDescriptor
    {
        [DataMember(Name = "id", IsRequired = true)]
        public string Id { get; set; }

        [DataMember(Name = "isSetupAutomatically", IsRequired = true)]
        public bool IsSetupAutomatically => FixtureKeyHelper.MatchesLiveStreamKeyFormat(Id);

        [DataMember(Name = "gameId")]
        public int? GameId { get; set; }
        
        [DataMember(Name = "webcastUrl")]
        public string WebcastUrl { get; set; }
    }
}
