/*
 * A roster player with a shirt number and captaincy. It also records whether the player took part
 * or started, each with the ink color used to draw that mark.
 */
using System.Diagnostics.CodeAnalysis;
using System.Drawing;

namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models.Team;

public sealed class Player : TeamMember
{
    public required string ShirtNumber { get; init; }

    public Color? ParticipationInk { get; private set; }

    [MemberNotNullWhen(true, nameof(ParticipationInk))]
    public bool HasParticipated { get; private set; }

    public Color? StarterCircleInk { get; private set; }

    [MemberNotNullWhen(true, nameof(ParticipationInk))]
    [MemberNotNullWhen(true, nameof(StarterCircleInk))]
    public bool IsStarter { get; private set; }

    public bool IsCaptain { get; set; }

    /// <summary>
    /// Replaces any earlier participation ink and leaves the starter state and starter ink
    /// unchanged.
    /// </summary>
    public void RegisterParticipated(Color participationInk)
    {
        HasParticipated = true;
        ParticipationInk = participationInk;
    }

    /// <summary>
    /// A starter has also taken part, so both flags and both inks are set together. The
    /// MemberNotNullWhen attributes depend on this, letting callers who check IsStarter use both
    /// ink colors without null checks.
    /// </summary>
    public void RegisterStarter(Color participationInk, Color starterCircleInk)
    {
        HasParticipated = true;
        IsStarter = true;
        ParticipationInk = participationInk;
        StarterCircleInk = starterCircleInk;
    }
}
