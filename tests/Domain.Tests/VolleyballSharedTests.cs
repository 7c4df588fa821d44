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
        Assert.Null(PointModification.Reversed.ToTeamId());
        Assert.Throws<ArgumentOutOfRangeException>(() => ((TeamId)5).GetOppositeTeam());
    }

    [Fact]
    public void Id_compares_with_a_number_by_its_LiveStats_id_and_is_manual_without_external_ids()
    {
        var id = Id.WithQuadeTra(7, 70);

        Assert.True(id == 7L && 7L == id && id != 8L);
        Assert.False(id.IsManual());
        Assert.True(Id.WithLiveStats(7).IsManual());
        Assert.True(Id.Empty().IsNew());
    }

    [Fact]
    public void Rulesets_are_equal_on_set_count_and_winning_points_only_and_a_league_finds_its_discipline()
    {
        Ruleset Make(VolleyballDiscipline discipline, int sets, int tiebreak) => new()
        {
            DisciplineType = discipline, NumberOfSets = sets,
            Point = new PointRuleset { PointsToWinNormalSet = 21, PointsToWinTiebreak = tiebreak }
        };
        var beach = Make(VolleyballDiscipline.Beach, 3, 15);
        var league = new LeagueRuleset { DisciplineRulesets = [beach, Make(VolleyballDiscipline.Snow, 3, 11)] };

        Assert.Equal(beach, Make(VolleyballDiscipline.Snow, 3, 15));
        Assert.NotEqual(beach, Make(VolleyballDiscipline.Beach, 3, 11));
        Assert.Same(beach, league.GetRuleset(VolleyballDiscipline.Beach));
    }

    [Fact]
    public void Error_code_exception_carries_the_code_and_falls_back_to_the_code_name()
    {
        var exception = ErrorCodes.Aggregate.NotFound.Exception(null);

        Assert.Equal((1000400, "Error code: NotFound"), (exception.Code, exception.Message));
    }
}
