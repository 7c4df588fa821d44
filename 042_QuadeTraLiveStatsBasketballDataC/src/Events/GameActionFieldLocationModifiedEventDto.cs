/*
 * Carries a new court location for an existing game action. The base constructor sets the fixture
 * and action ids, and this class adds the location, whose coordinates stay null when it was built
 * from area and points alone.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events
{
    [DataContract]
    public sealed class GameActionFieldLocationModifiedEventDto : GameActionEventDto
    {
        [DataMember(Name = "location")]
        public CourtLocationInfoDto Location { get; set; }

        public GameActionFieldLocationModifiedEventDto()
        { }

        public GameActionFieldLocationModifiedEventDto(string fixtureId, int gameActionId, CourtLocationInfoDto location) : base(fixtureId, gameActionId)
        {
            Location = location;
        }
    }
}
