/*
 * Pins down the free-throw counts that FibaFreeThrowSuggestionCalculator and
 * AltavanFreeThrowSuggestionCalculator suggest for a Team 1 foul. Teams creates both teams and
 * sets Team 1's scoreboard counts for fouls before the bonus and fouls toward the bonus. Foul
 * builds the foul and adds a shot location only when points are given. Each helper initializes a
 * calculator with the teams, a gender and two team-foul limits, then turns a result that does not
 * prompt into null, so a test can tell no prompt from a prompt of None.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Hubs.Match;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Shots;
using Xunit;

namespace Basketball.Hubs.Tests;

public class FreeThrowSuggestionTests
{
    private static (Team Team1, Team Team2) Teams(int team1Fouls, int foulsBeforeBonus = 4)
    {
        Team.CreateTeams(out var team1, out var team2);
        team1.Scoreboard.TeamFoulsCountBeforeBonus = foulsBeforeBonus;
        team1.Scoreboard.TeamFoulsCountForBonus = team1Fouls;
        return (team1, team2);
    }

    private static FoulViewModel Foul(FoulSubtype subtype, ScoringPointsDto? points = null) => new()
    {
        Subtype = subtype,
        TeamId = TeamIdDto.Team1,
        FieldLocation = points == null ? null : new ActionPositionViewModel { ScoringPoints = points.Value },
    };

    private static AwardedFreeThrows? Fiba(FoulViewModel foul, FieldGoalViewModel shot = null, bool inBonus = false, int team1Fouls = 0)
    {
        var (team1, team2) = Teams(team1Fouls);
        var calculator = new FibaFreeThrowSuggestionCalculator();
        // Both team-foul limits, before the bonus and before one-and-one, are 4, the same as the
        // default in Teams.
        calculator.Initialize(team1, team2, GenderDto.Male, 4, 4);
        var result = calculator.GetFreeThrowCount(foul, shot, inBonus);
        // A result that does not prompt becomes null, which is distinct from a prompt of
        // AwardedFreeThrows.None.
        return result.PromptFreeThrows ? result.FreeThrowCount : null;
    }

    [Fact]
    public void Fiba_shooting_foul_gives_one_after_a_made_basket_else_the_shot_value()
    {
        // A made basket by Team 2, the team Team 1 fouled, turns a shooting foul into one free
        // throw whatever the shot's value.
        var madeBasket = new FieldGoalViewModel { TeamId = TeamIdDto.Team2, Succeeded = true };

        Assert.Equal(AwardedFreeThrows.One, Fiba(Foul(FoulSubtype.Shooting, ScoringPointsDto.Three), madeBasket));
        Assert.Equal(AwardedFreeThrows.Three, Fiba(Foul(FoulSubtype.Shooting, ScoringPointsDto.Three)));
        Assert.Equal(AwardedFreeThrows.Two, Fiba(Foul(FoulSubtype.Shooting, ScoringPointsDto.Two)));
        // A shooting foul with no shot location still prompts, but awards None.
        Assert.Equal(AwardedFreeThrows.None, Fiba(Foul(FoulSubtype.Shooting)));
    }

    [Fact]
    public void Fiba_non_shooting_foul_gives_two_only_in_the_bonus_and_offensive_none()
    {
        // A non-shooting foul outside the bonus gives no prompt; inside the bonus it gives two
        // free throws.
        Assert.Null(Fiba(Foul(FoulSubtype.NonShooting), inBonus: false));
        Assert.Equal(AwardedFreeThrows.Two, Fiba(Foul(FoulSubtype.NonShooting), inBonus: true));
        // An offensive foul gives no prompt even in the bonus, while a bench technical gives one
        // free throw.
        Assert.Null(Fiba(Foul(FoulSubtype.Offensive), inBonus: true));
        Assert.Equal(AwardedFreeThrows.One, Fiba(Foul(FoulSubtype.BenchTechnical)));
    }

    [Fact]
    public void Fiba_coach_disqualifying_foul_gives_two_as_a_players_does()
    {
        Assert.Equal(AwardedFreeThrows.Two, Fiba(Foul(FoulSubtype.CoachDisqualifying)));
    }

    [Fact]
    public void Altavan_personal_foul_in_a_mens_game_gives_one_and_one_then_two()
    {
        AwardedFreeThrows? Altavan(int team1Fouls)
        {
            var (team1, team2) = Teams(team1Fouls, foulsBeforeBonus: 20);
            var calculator = new AltavanFreeThrowSuggestionCalculator();
            // The calculator's limits are 9 for the bonus and 6 for one-and-one, while the
            // scoreboard's own before-bonus count is set to 20.
            calculator.Initialize(team1, team2, GenderDto.Male, numberOfTeamFoulsBeforeBonus: 9, numberOfTeamFoulsBeforeOneAndOne: 6);
            var result = calculator.GetFreeThrowCount(Foul(FoulSubtype.Personal), null, false);
            return result.PromptFreeThrows ? result.FreeThrowCount : null;
        }

        // With 6 team fouls there is no prompt; 7 passes the one-and-one limit of 6 and gives
        // one-and-one; 10 passes the bonus limit of 9 and gives two.
        Assert.Null(Altavan(6));
        Assert.Equal(AwardedFreeThrows.OneAndOne, Altavan(7));
        Assert.Equal(AwardedFreeThrows.Two, Altavan(10));
    }

    [Fact]
    public void Altavan_administrative_technical_depends_on_gender_and_double_technical_cancels()
    {
        AwardedFreeThrowsModel Altavan(FoulSubtype subtype, GenderDto gender)
        {
            var (team1, team2) = Teams(0);
            var calculator = new AltavanFreeThrowSuggestionCalculator();
            calculator.Initialize(team1, team2, gender, 9, 6);
            return calculator.GetFreeThrowCount(Foul(subtype), null, false);
        }

        // An administrative technical gives one free throw in a men's game and two in a women's
        // game, and a double technical gives no prompt at all.
        Assert.Equal(AwardedFreeThrows.One, Altavan(FoulSubtype.AdministrativeTechnical, GenderDto.Male).FreeThrowCount);
        Assert.Equal(AwardedFreeThrows.Two, Altavan(FoulSubtype.AdministrativeTechnical, GenderDto.Female).FreeThrowCount);
        Assert.False(Altavan(FoulSubtype.DoubleTechnical, GenderDto.Male).PromptFreeThrows);
    }
}
