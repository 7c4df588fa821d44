/*
 * Registers a technical compensation foul against the foul with the given id, with an optional
 * player and a subtype from ActionSubtypeDto rather than ActionSubtype. All three values are fixed
 * at construction through read-only properties.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Core.DataContracts.Commands;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Fouls;

public sealed class RegisterTechnicalCompensationFoulCommand(
    Guid commandId,
    Guid correlationId,
    string fixtureId,
    int foulId,
    long? playerId,
    ActionSubtypeDto foulSubtype)
    : FibaCommand(commandId, correlationId, fixtureId)
{
    public int FoulId { get; } = foulId;

    public long? PlayerId { get; } = playerId;

    public ActionSubtypeDto FoulSubtype { get; } = foulSubtype;
}
