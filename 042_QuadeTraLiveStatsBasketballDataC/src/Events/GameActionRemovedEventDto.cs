/*
 * Reports that a game action was removed; it carries only the fixture and action ids passed to the
 * base.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events
{
    [DataContract]
    public sealed class GameActionRemovedEventDto : GameActionEventDto
    {
        public GameActionRemovedEventDto()
        { }

        public GameActionRemovedEventDto(string fixtureId, int gameActionId) : base(fixtureId, gameActionId)
        { }
    }
}
