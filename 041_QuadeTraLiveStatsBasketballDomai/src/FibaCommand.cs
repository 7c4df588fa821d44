/*
 * Abstract base for the basketball commands, sitting on GameCommand and passing the command id,
 * correlation id and fixture id straight through. Every concrete command in these files derives
 * from it, either directly or through GameActionCommand, EditGameActionCommand or
 * InsertGameActionCommand.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Domain.Commands.Clock;
using QuadeTra.LiveStats.Basketball.Domain.Commands.Fouls;
using QuadeTra.LiveStats.Basketball.Domain.Commands.Shots;
using QuadeTra.LiveStats.Core.DataContracts.Commands;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

/// <summary>
/// KnownType lets DataContractSerializer accept these subtypes where a FibaCommand is declared. A
/// derived type that is missing both from these attributes and from any other known-type setup
/// fails to serialize in that position.
/// </summary>
[KnownType(typeof(ChangePossessionArrowCommand))]
[KnownType(typeof(RegisterFreeThrowCommand))]
[KnownType(typeof(RegisterCompensationFoulCommand))]
[KnownType(typeof(RegisterFoulCommand))]
[KnownType(typeof(AllocateFoulCommand))]
[KnownType(typeof(AwardFoulWithFreeThrowsCommand))]
[KnownType(typeof(StartClockCommand))]
[KnownType(typeof(StopClockCommand))]
[KnownType(typeof(AdjustClockCommand))]
public abstract class FibaCommand : GameCommand
{
    protected FibaCommand()
    {
    }

    protected FibaCommand(Guid commandId, Guid correlationId, string fixtureId) : base(commandId, correlationId, fixtureId)
    {
    }

    /// <summary>
    /// This is the only constructor that sets the inherited RelativeClockTime; the other two leave
    /// it at its default.
    /// </summary>
    protected FibaCommand(Guid commandId, Guid correlationId, string fixtureId, ClockTime relativeClockTime) : base(commandId, correlationId, fixtureId)
    {
        RelativeClockTime = relativeClockTime;
    }
}
