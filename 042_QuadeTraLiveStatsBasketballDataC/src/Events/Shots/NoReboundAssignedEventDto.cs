/*
 * Marks a shot as having no rebound, with the shot id filling the base constructor's game action
 * id argument.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots
{
    [DataContract]
    public sealed class NoReboundAssignedEventDto : GameActionEventDto
    {
        public NoReboundAssignedEventDto() { }

        public NoReboundAssignedEventDto(string fixtureId, int shotId) : 
            base(fixtureId, shotId)
        {
        }
    }
}
