/*
 * Formats an offside call as a sentence with the full name of the team it was called against; the
 * time stored in the base is not printed.
 */
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup;
using System;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.AltavanPlayByPlayReport.Actions;

public sealed class OffsideAction : PlayByPlayAction
{
    private readonly Team offsideAgainstTeam;

    public OffsideAction(Team offsideAgainstTeam, TimeSpan time)
        : base(time)
    {
        this.offsideAgainstTeam = offsideAgainstTeam;
    }

    public override string GetFormattedMessage()
    {
        return $"Offside against {offsideAgainstTeam.Name}.";
    }
}
