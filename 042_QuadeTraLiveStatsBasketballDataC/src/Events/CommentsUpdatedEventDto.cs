/*
 * Carries a fixture's comments as a string array; the fixture is named by the inherited FixtureId,
 * and no constructor sets either value.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events
{
    [DataContract]
    public class CommentsUpdatedEventDto : EventDto
    {
        [DataMember(Name = "comments")]
        public string[] Comments { get; set; }
    }
}
