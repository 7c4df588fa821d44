/*
 * Exercises volleyball helpers: the two-way mapping between TeamId and PointModification with the
 * opposite-team swap, and Ruleset equality together with a league's lookup of its ruleset by
 * discipline. One case passes out-of-range and Reversed values to show the helpers return null or
 * throw instead of mapping them.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Extensions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Point;
using Xunit;

namespace Domain.Tests;

public class VolleyballSharedTests
{
    [Theory]
    [InlineData(PointModification.TeamOne, TeamId.TeamOne, TeamId.TeamTwo)]
    [InlineData(PointModification.TeamTwo, TeamId.TeamTwo, TeamId.TeamOne)]
    public void Team_and_point_modification_map_both_ways_and_the_opposite_team_swaps(PointModification modification, TeamId team, TeamId opposite)
    {
        Assert.Equal(team, modification.ToTeamId());
        Assert.Equal(modification, team.ToPointModification());
        Assert.Equal(opposite, team.GetOppositeTeam());
    }

    [Fact]
    public void A_reversed_point_names_no_team_and_an_unknown_team_has_no_opposite()
    {
        // Reversed is a point modification without a team, so ToTeamId gives null rather than a
        // TeamId.
        Assert.Null(PointModification.Reversed.ToTeamId());
        // Casting 5 gives a TeamId outside the two named teams, and GetOppositeTeam throws rather
        // than picking one.
        Assert.Throws<ArgumentOutOfRangeException>(() => ((TeamId)5).GetOppositeTeam());
    }

    [Fact]
    public void Rulesets_are_equal_on_set_count_and_winning_points_only_and_a_league_finds_its_discipline()
    {
        // Every ruleset made here wins a normal set at 21, so the cases differ only in discipline,
        // set count and tiebreak points.
        Ruleset Make(VolleyballDiscipline discipline, int sets, int tiebreak) => new()
        {
            DisciplineType = discipline, NumberOfSets = sets,
            Point = new PointRuleset { PointsToWinNormalSet = 21, PointsToWinTiebreak = tiebreak }
        };
        var beach = Make(VolleyballDiscipline.Beach, 3, 15);
        var league = new LeagueRuleset { DisciplineRulesets = [beach, Make(VolleyballDiscipline.Snow, 3, 11)] };

        // Beach and Snow rulesets with 3 sets and a 15-point tiebreak compare equal, so discipline
        // takes no part in equality.
        Assert.Equal(beach, Make(VolleyballDiscipline.Snow, 3, 15));
        // The same discipline and set count with an 11-point tiebreak instead of 15 is not equal.
        Assert.NotEqual(beach, Make(VolleyballDiscipline.Beach, 3, 11));
        // The league returns the very instance from its list, not an equal copy.
        Assert.Same(beach, league.GetRuleset(VolleyballDiscipline.Beach));
    }
}
