/*
 * Serializable result of a game transfer, giving the file path, the fixture id and a match state
 * that may be null.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Hubs.ExistingGames
{
    [DataContract]
    public class GameTransferResultViewModel
    {
        [DataMember(Name = "filePath")]
        public string FilePath { get; set; }

        [DataMember(Name = "fixtureId")]
        public string FixtureId { get; set; }

        /// <summary>
        /// A public field rather than a property, but it is still serialized as matchState through
        /// its DataMember attribute.
        /// </summary>
        [DataMember(Name = "matchState")]
        public MatchStateDto? MatchState;
    }
}
