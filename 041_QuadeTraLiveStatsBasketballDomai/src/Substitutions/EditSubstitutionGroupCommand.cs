using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Substitutions;

/// <summary>
/// Edits a substitution group, replacing both teams' on-court players.
/// </summary>
[DataContract]
public sealed class EditSubstitutionGroupCommand : AltavelCommand
{
    public EditSubstitutionGroupCommand() { }

    /// <summary>
    /// Modifies a substitution group.
    /// </summary>
    /// <param name="commandId">Command id.</param>
    /// <param name="correlationId">Correlation identifier.</param>
    /// <param name="fixtureId">Fixture identifier.</param>
    /// <param name="substitutionGroupId">Substitution group identifier. Used to identify the substitution group (substitution in/out) to modify.</param>
    /// <param name="clockTime">Edit version of the clock time of the action.</param>
    /// <param name="team1PlayersOnCourt">The new list if team1 players on court.</param>
    /// <param name="team2PlayersOnCourt">The new list if team2 players on court.</param>
    public EditSubstitutionGroupCommand(Guid commandId, Guid correlationId, string fixtureId, Guid substitutionGroupId, ClockTime clockTime,
        long[] team1PlayersOnCourt, long[] team2PlayersOnCourt)
        : base(commandId, correlationId, fixtureId)
    {
        // All three reference arguments are rejected when null; empty arrays still pass.
        Guard.ArgumentNotNull(clockTime, nameof(clockTime));
        Guard.ArgumentNotNull(team1PlayersOnCourt, nameof(team1PlayersOnCourt));
        Guard.ArgumentNotNull(team2PlayersOnCourt, nameof(team2PlayersOnCourt));
        ClockTime = clockTime;
        Team1PlayersOnCourt = team1PlayersOnCourt;
        Team2PlayersOnCourt = team2PlayersOnCourt;
        SubstitutionGroupId = substitutionGroupId;
    }

    [DataMember(IsRequired = true, Name = "substitutionGroupId")]
    public Guid SubstitutionGroupId { get; set; }

    [DataMember(IsRequired = true, Name = "clockTime")]
    public ClockTime ClockTime { get; set; }

    [DataMember(IsRequired = true, Name = "team1PlayersOnCourt")]
    public long[] Team1PlayersOnCourt { get; set; }

    [DataMember(IsRequired = true, Name = "team2PlayersOnCourt")]
    public long[] Team2PlayersOnCourt { get; set; }

    /// <summary>
    /// Optional and nullable; the constructor never sets it, so it is null unless assigned later.
    /// </summary>
    [DataMember(IsRequired = false, Name = "isFlaggedForReview")]
    public bool? IsFlaggedForReview { get; set; }
}
