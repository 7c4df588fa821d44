/*
 * A team-foul slot. Commit records a foul; a completed slot with no foul reads as crossed out.
 */
namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models.Actions.TeamFouls;

public sealed class TeamFoulBox : CrossableBase
{
    public bool IsCommitted { get; private set; }

    public override bool IsCrossedOut => IsCompleted && !IsCommitted;

    public void Commit() => IsCommitted = true;
}
