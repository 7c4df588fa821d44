/*
 * Records a substitution at a game clock time by sending the full on-court player ids for each
 * team. Only clockTime is passed to Guard.ArgumentNotNull. The team arrays are stored as given and
 * are optional in the contract.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Substitutions;

/// <summary>
/// Has a DataContract attribute, so its DataMember settings apply when serialized.
/// </summary>
[DataContract]
public sealed class RegisterSubstitutionCommand : AltavelCommand
{
    public RegisterSubstitutionCommand()
    {
    }

    public RegisterSubstitutionCommand(
        Guid commandId,
        Guid correlationId,
        string fixtureId,
        ClockTime clockTime,
        long[] team1OnCourtIds,
        long[] team2OnCourtIds) : base(commandId, correlationId, fixtureId)
    {
        Guard.ArgumentNotNull(clockTime, nameof(clockTime));
        ClockTime = clockTime;
        Team1OnCourtIds = team1OnCourtIds;
        Team2OnCourtIds = team2OnCourtIds;
    }

    [DataMember(IsRequired = true, Name = "clockTime")]
    public ClockTime ClockTime { get; set; }

    /// <summary>
    /// Because this member is optional, a payload may leave out one team's list. That list then
    /// reads back as null.
    /// </summary>
    [DataMember(IsRequired = false, Name = "team1OnCourtIds")]
    public long[] Team1OnCourtIds { get; set; }

    [DataMember(IsRequired = false, Name = "team2OnCourtIds")]
    public long[] Team2OnCourtIds { get; set; }
}
