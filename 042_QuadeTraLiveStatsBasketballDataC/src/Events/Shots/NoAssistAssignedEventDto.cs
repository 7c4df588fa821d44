/*
 * Marks a shot as having no assist; the constructor passes the shot id into the base's game action
 * id slot.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots
{
    [DataContract]
    public sealed class NoAssistAssignedEventDto : GameActionEventDto
    {
        public NoAssistAssignedEventDto() { }

        public NoAssistAssignedEventDto(string fixtureId, int shotId) :
            base(fixtureId, shotId)
        {
        }
    }
}
