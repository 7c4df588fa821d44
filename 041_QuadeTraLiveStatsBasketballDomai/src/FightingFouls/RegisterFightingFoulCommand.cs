/*
 * Registers a fighting foul at a game clock time; apart from the common command ids, that time is
 * the only value it holds.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core.DataContracts.Commands;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.FightingFouls;

[DataContract]
public sealed class RegisterFightingFoulCommand : FibaCommand
{
    public RegisterFightingFoulCommand(Guid commandId, Guid correlationId, string fixtureId, ClockTime clockTime) :
        base(commandId, correlationId, fixtureId)
    {
        ClockTime = clockTime;
    }

    /// <summary>
    /// May be missing from the payload, in which case ClockTime stays at its default.
    /// </summary>
    [DataMember(IsRequired = false, Name = "clockTime")]
    public ClockTime ClockTime { get; set; }
}
