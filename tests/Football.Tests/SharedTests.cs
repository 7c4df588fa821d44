/*
 * Checks the shared football calculations: DangerZoneCalculator places a location in a zone
 * measured from the possessing team's own end, and Stats with TeamsValue hold one number per team.
 * The cases pin the zone bands, the result on a tie, and how TeamId.None is treated on write and
 * on read.
 */
using System.ComponentModel;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.BallHandling;
using QuadeTra.LiveStats.Football.Shared;
using QuadeTra.LiveStats.Football.Shared.Statistics;
using Xunit;

namespace Football.Tests;

public class SharedTests
{
    /// <summary>
    /// y stays at 50 and only x moves. Attacking left at x 90 puts the team as deep in its own end
    /// as attacking right at x 10, so both give DefensiveThird.
    /// </summary>
    [Theory]
    [InlineData(10, AttackDirection.ToRight, DangerZone.DefensiveThird)]
    [InlineData(30, AttackDirection.ToRight, DangerZone.MidfieldLeft)]
    [InlineData(60, AttackDirection.ToRight, DangerZone.MidfieldRight)]
    [InlineData(100, AttackDirection.ToRight, DangerZone.AttackingThird)]
    [InlineData(30, AttackDirection.ToLeft, DangerZone.MidfieldRight)]
    [InlineData(90, AttackDirection.ToLeft, DangerZone.DefensiveThird)]
    public void Danger_zone_counts_from_the_possessing_team_s_own_end(int x, AttackDirection direction, DangerZone zone) =>
        Assert.Equal(zone, new DangerZoneCalculator().GetDangerZone(new Location(x, 50), TeamId.TeamOne, direction));

    [Fact]
    public void Danger_zone_is_unspecified_without_possession_location_or_direction()
    {
        var calculator = new DangerZoneCalculator();
        // Any one of these is enough to give Unspecified: no possessing team, no location, or an
        // undefined direction.
        Assert.Equal(DangerZone.Unspecified, calculator.GetDangerZone(new Location(80, 50), TeamId.None, AttackDirection.ToRight));
        Assert.Equal(DangerZone.Unspecified, calculator.GetDangerZone(null, TeamId.TeamTwo, AttackDirection.ToRight));
        Assert.Equal(DangerZone.Unspecified, calculator.GetDangerZone(new Location(80, 50), TeamId.TeamTwo, AttackDirection.Undefined));
    }

    [Theory]
    [InlineData(3, 1, TeamId.TeamOne, TeamId.TeamTwo)]
    [InlineData(0, 2, TeamId.TeamTwo, TeamId.TeamOne)]
    [InlineData(2, 2, TeamId.None, TeamId.None)]
    public void Stats_name_the_leading_and_trailing_team_and_none_on_a_tie(int one, int two, TeamId higher, TeamId lower)
    {
        var stats = new Stats(one, two);
        // Equal values give None for both the leading and the trailing team rather than picking
        // one.
        Assert.Equal((higher, lower), (stats.GetTeamWithHigherStats(), stats.GetTeamWithLowerStats()));
    }

    [Fact]
    public void Team_values_are_read_and_changed_per_team_and_refuse_no_team()
    {
        // Each Add returns the changed Stats so calls chain: (0,0) becomes (0,3), then (1,3).
        var stats = Stats.Zero.AddToTeam(TeamId.TeamTwo, 3).AddToTeamOne();
        Assert.Equal(new Stats(1, 3), stats);
        // Adding to no team leaves the values as they were, but reading the value of no team
        // throws.
        Assert.Equal(new Stats(1, 3), stats.AddToTeam(TeamId.None, 5));
        Assert.Throws<InvalidEnumArgumentException>(() => TeamsValue.Of(1, 2).GetTeamValue(TeamId.None));
    }
}
