/*
 * Confirms one game action; its constructor only forwards the fixture and action ids to the shared
 * base.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events
{
    [DataContract]
    public sealed class GameActionConfirmedEventDto : GameActionEventDto
    {
        public GameActionConfirmedEventDto()
        { }

        public GameActionConfirmedEventDto(string fixtureId, int gameActionId) : base(fixtureId, gameActionId)
        { }
    }
}
