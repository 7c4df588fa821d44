/*
 * Checks that the players on court read model answers by game action id: the starting five for an
 * action before a substitution, and the listed lineup for an action after it. Both teams' lineups
 * come from the StartingFiveUpdatedEventDto and then the substitution event's PlayersOnCourt
 * lists.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator;
using Xunit;

namespace Basketball.Aggregators.Tests;

public class PlayersOnCourtTests
{
    [Fact]
    public void Players_on_court_are_the_starters_until_a_substitution_and_the_new_lineup_after_it()
    {
        var game = new Game();
        // The aggregator is constructed before Start so that it is attached to the stream when the
        // fixture is bootstrapped.
        var playersOnCourt = new PlayersOnCourtReadModelAggregator(game.Stream);
        game.Start();

        game.Publish(Game.FibaRules());
        game.Publish(new StartingFiveUpdatedEventDto { Team1StartingFive = [1, 2, 3, 4, 5], Team2StartingFive = [11, 12, 13, 14, 15] });
        game.Publish(new FieldGoalRegisteredEventDto
        {
            GameActionId = 10, GameTime = Game.At(1, 9), TeamId = TeamIdDto.Team1, Succeeded = true,
            Location = new CourtLocationInfoDto { Points = ScoringPointsDto.Two }
        });
        // Team one swaps player 5 out for player 6 under action ids 20 and 21. Team two lists no
        // substitutions but still states its five on court.
        game.Publish(new SubstitutionsRegisteredEventDto
        {
            SubstitutionGroupId = Guid.NewGuid(), GameTime = Game.At(1, 8),
            Team1PlayerSubstitutions = [new PlayerSubstitutionDto(20, SubstitutionTypeDto.Out, 5), new PlayerSubstitutionDto(21, SubstitutionTypeDto.In, 6)],
            Team1PlayersOnCourt = [1, 2, 3, 4, 6],
            Team2PlayerSubstitutions = [],
            Team2PlayersOnCourt = [11, 12, 13, 14, 15]
        });
        game.Publish(new FieldGoalRegisteredEventDto
        {
            GameActionId = 30, GameTime = Game.At(1, 7), TeamId = TeamIdDto.Team2, Succeeded = false,
            Location = new CourtLocationInfoDto { Points = ScoringPointsDto.Three }
        });

        // Action 10 comes before the substitution and action 30 after it. Whether the shots were
        // made does not affect the lineups.
        var atFirstShot = playersOnCourt.GetPlayersOnCourt(Game.FixtureId, 10);
        var atSecondShot = playersOnCourt.GetPlayersOnCourt(Game.FixtureId, 30);

        Assert.Equal([1, 2, 3, 4, 5], atFirstShot[TeamIdDto.Team1]);
        Assert.Equal([1, 2, 3, 4, 6], atSecondShot[TeamIdDto.Team1]);
        Assert.Equal([11, 12, 13, 14, 15], atSecondShot[TeamIdDto.Team2]);
    }
}
