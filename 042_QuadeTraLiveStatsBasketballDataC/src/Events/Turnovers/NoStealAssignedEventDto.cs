/*
 * Marks that no steal applies to a turnover. The event adds no data members, and its constructor
 * passes the turnover id to the base as the game action id.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Turnovers;

[DataContract]
public sealed class NoStealAssignedEventDto : GameActionEventDto
{
    public NoStealAssignedEventDto() { }
    public NoStealAssignedEventDto(string fixtureId, int turnoverId) : base(fixtureId, turnoverId) { }
}
