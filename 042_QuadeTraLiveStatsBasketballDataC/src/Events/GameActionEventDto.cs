/*
 * Base for every event about a single game action; it adds the action id to the inherited fixture
 * id so that subclasses share one constructor for both.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events
{
    [DataContract]
    public abstract class GameActionEventDto : EventDto
    {
        [DataMember(Name = "gameActionId")]
        public int GameActionId { get; set; }

        protected GameActionEventDto()
        { }

        protected GameActionEventDto(string fixtureId, int gameActionId)
        {
            FixtureId = fixtureId;
            GameActionId = gameActionId;
        }
    }
}
