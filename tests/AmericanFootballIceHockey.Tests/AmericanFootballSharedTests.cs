/*
 * Checks yard-line arithmetic and penalty rules from the shared American football domain. Moving
 * the ball, distances and ordering are measured relative to the offense on the NFL field rules.
 * Penalty yards are capped at half the distance to the goal, and penalty descriptions are looked
 * up in a league ruleset.
 */
using System;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Penalties;
using Xunit;

namespace AmericanFootballIceHockey.Tests;

public class AmericanFootballSharedTests
{
    /// <summary>
    /// One NFL field shared by every test below.
    /// </summary>
    private static readonly FieldRules Field = new NflLeagueRuleset().Field;

    [Theory]
    [InlineData(TeamId.TeamOne, 45, 10, TeamId.TeamTwo, 45)] // past the center: mirrored onto the other half
    [InlineData(TeamId.TeamOne, 20, 10, TeamId.TeamOne, 30)]
    [InlineData(TeamId.TeamTwo, 20, 10, TeamId.TeamTwo, 10)] // on the defense's half the yards go down
    [InlineData(TeamId.TeamOne, 5, -20, TeamId.TeamOne, -9)] // a loss stops at the deepest end-zone yard
    public void AddYards_moves_the_ball_for_the_offense(TeamId team, int yards, int add, TeamId expectedTeam, int expectedYards)
    {
        // Team one is the offense in every case, so the InlineData rows show gains and losses from
        // its side.
        Assert.Equal(new YardLine(expectedTeam, expectedYards), new YardLine(team, yards).AddYards(add, TeamId.TeamOne, Field));
    }

    [Fact]
    public void AddYards_by_difference_moves_toward_the_end_zone_and_rejects_overflow()
    {
        var line = new YardLine(TeamId.TeamOne, 30);
        // A 10-yard difference for team one takes its own 30 to its own 20.
        Assert.Equal(new YardLine(TeamId.TeamOne, 20), line.AddYards(new YardDifference(10, TeamId.TeamOne), Field));
        // Moving 40 yards from its own 30 would run past the end of the field, so it throws
        // instead of clamping.
        Assert.Throws<OverflowException>(() => line.AddYards(new YardDifference(40, TeamId.TeamOne), Field));
    }

    [Fact]
    public void Yard_distance_and_order_follow_the_offense_direction()
    {
        var own30 = new YardLine(TeamId.TeamOne, 30);
        var opp40 = new YardLine(TeamId.TeamTwo, 40);
        // Own 30 to opponent 40 is 20 + 10 = 30 yards; with team one on offense the result is
        // negative.
        Assert.Equal(-30, own30.GetYardDistance(opp40, TeamId.TeamOne, Field));
        Assert.True(opp40.IsGreater(own30, TeamId.TeamOne, Field));
        // The 50 is the same spot whichever team it is named for.
        Assert.True(new YardLine(TeamId.TeamOne, 50).IsEqual(new YardLine(TeamId.TeamTwo, 50), Field));
        // The asserted 70 is 100 minus 30 for team two on offense at team one's 30.
        Assert.Equal(70, own30.YardsToEndZone(TeamId.TeamTwo, Field));
    }

    [Theory]
    [InlineData(9, 15, TeamId.TeamOne, 4)]  // half the distance, rounded down for the offense
    [InlineData(9, 15, TeamId.TeamTwo, 5)]  // and up for the defense
    [InlineData(40, 15, TeamId.TeamOne, 15)]
    [InlineData(1, 15, TeamId.TeamOne, 0)]  // at the goal line no yards are given
    public void Penalty_yards_are_capped_at_half_the_distance_to_the_goal(int yards, int penaltyYards, TeamId offense, int expected)
    {
        var enforcement = new YardLine(TeamId.TeamOne, yards);
        // The enforcement spot is on team one's side each time, and only the offense argument
        // changes. Half of 9 is 4.5, which the cases expect as 4 for team one and 5 for team two.
        Assert.Equal(expected, enforcement.CalculatePenaltyYardsCapped(penaltyYards, TeamId.TeamOne, offense, null, Field));
    }

    [Fact]
    public void Penalty_rules_find_the_description_of_a_reason_or_refuse_it()
    {
        // Penalty rules from the ALTAVAN ruleset rather than the NFL one.
        var rules = new AltavanLeagueRuleset().GameAction.Penalty;
        var description = rules.GetPenaltyDescription(PenaltyReason.IllegalForwardPass);
        Assert.True(description.OffenseConfig.LossOfADown);
        Assert.Equal(5, description.DefenseConfig.Yards);
        Assert.False(description.DefenseConfig.LossOfADown);

        // A copy of the rules with no descriptions, made with a record with-expression, so any
        // lookup must fail.
        var empty = rules with { PenaltyDescriptions = Array.Empty<PenaltyDescription>() };
        Assert.Throws<NotSupportedException>(() => empty.GetPenaltyDescription(PenaltyReason.Holding));
    }
}
