/*
 * Registers a compensation foul for the foul with the given id. The primary constructor copies
 * foulId into the read-only FoulId, so the value is fixed once the command is built.
 */
using System;
using QuadeTra.LiveStats.Core.DataContracts.Commands;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Fouls;

public sealed class RegisterCompensationFoulCommand(
    Guid commandId,
    Guid correlationId,
    string fixtureId,
    int foulId)
    : FibaCommand(commandId, correlationId, fixtureId)
{
    public int FoulId { get; } = foulId;
}
