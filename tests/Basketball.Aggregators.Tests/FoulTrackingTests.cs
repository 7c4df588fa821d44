/*
 * Tests the basketball FoulTracker directly, without an event stream. It is built on the FIBA
 * ruleset served by a stub provider, and Foul objects are passed straight to it. One test
 * separates fouls of the current period from fouls of the whole game. Others check the ejection
 * reason for a set of one player's fouls and the scoresheet notation for the foul that ejects him.
 * Two more check how rule foul subtypes and feed action subtypes map onto each other.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.Extensions;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using Xunit;
using Fiba = QuadeTra.LiveStats.Basketball.Rulesets.Defaults.Fiba;

namespace Basketball.Aggregators.Tests;

public class FoulTrackingTests
{
    /// <summary>Serves the FIBA ruleset and a team with no staff, as the game's providers would.</summary>
    private sealed class FibaGame : IGameRulesetProvider, IGameDetailsProvider
    {
        public IGameRuleset GetGameRuleset(string fixtureId) => new Fiba.LiveStatsRuleset();
        public IGameRuleset GetDefaultGameRuleset() => new Fiba.LiveStatsRuleset();
        public TeamMemberInfoDtoV2[] GetTeamMembers(string fixtureId, TeamIdDto teamId) => [];
        public GeneralGameInfoDtoV2 GetGeneralGameInfo(string fixtureId) => null;
    }

    /// <summary>
    /// Each test gets a new tracker, so a period set by SetPeriod in one test does not reach
    /// another.
    /// </summary>
    private static FoulTracker Tracker()
    {
        var game = new FibaGame();
        return new FoulTracker(new FoulNotationCalculator(game, game), new DisqualificationProcessor(), game);
    }

    /// <summary>
    /// Static and never reset, so foul ids keep rising across tests. This keeps them unique, and
    /// notations are matched to fouls by FoulId.
    /// </summary>
    private static int _nextId;

    /// <summary>
    /// Every foul is a team one foul, in period 1 unless a period is given.
    /// </summary>
    private static Foul PlayerFoul(long player, ActionSubtypeDto type, int period = 1) => new()
    {
        FixtureId = Game.FixtureId, Id = ++_nextId, TeamId = TeamIdDto.Team1, Type = type,
        PersonReference = PersonReference.FromPlayer(player), Period = new PeriodInfoDto(period, TimeSpan.FromMinutes(10), false)
    };

    [Fact]
    public void Team_fouls_towards_the_bonus_count_only_the_current_period_while_player_fouls_count_the_game()
    {
        var tracker = Tracker();
        // Sets period 2 as the current period, so only period 2 fouls count toward the team's
        // period count.
        tracker.SetPeriod(new Period(2, false));

        var fouls = tracker.CalculateFouls(Game.FixtureId,
            [PlayerFoul(4, ActionSubtypeDto.Personal, 1), PlayerFoul(4, ActionSubtypeDto.Shooting, 2), PlayerFoul(5, ActionSubtypeDto.Offensive, 2)]);

        // Two of the three fouls are in period 2, giving a team count of 2 against a game total of
        // 3. Player 4 has one in each period, so 2.
        Assert.Equal((2, 3), (fouls.Team1FoulsCount, fouls.Team1TotalFoulsCount));
        Assert.Equal(2, fouls.Team1PlayersFoulsCounts[4]);
        Assert.Equal(3, fouls.Team1PlayersFouls.Values.Sum(x => x.Length));
        // Team two has no fouls, so its dictionary is empty rather than holding zero entries.
        Assert.Empty(fouls.Team2PlayersFouls);
    }

    [Theory]
    [InlineData(EjectionReason.MaxFoulCount, ActionSubtypeDto.Personal, ActionSubtypeDto.Personal, ActionSubtypeDto.Shooting, ActionSubtypeDto.Offensive, ActionSubtypeDto.Personal)]
    [InlineData(EjectionReason.None, ActionSubtypeDto.Personal, ActionSubtypeDto.Personal, ActionSubtypeDto.Shooting, ActionSubtypeDto.Offensive)]
    [InlineData(EjectionReason.TechnicalMaxCount, ActionSubtypeDto.Technical, ActionSubtypeDto.Personal, ActionSubtypeDto.Technical)]
    [InlineData(EjectionReason.OneTechnicalAndOneUnsportsmanlike, ActionSubtypeDto.Unsportsmanlike, ActionSubtypeDto.Technical)]
    [InlineData(EjectionReason.Disqualified, ActionSubtypeDto.Disqualifying)]
    public void A_player_is_ejected_by_the_rulesets_disqualification_rules_or_by_the_personal_foul_limit(EjectionReason expected, params ActionSubtypeDto[] types)
    {
        // All fouls belong to player 9, so the ejection reason depends only on the kinds listed.
        var fouls = types.Select(t => PlayerFoul(9, t)).ToArray();

        Assert.Equal(expected, Tracker().FindEjectionReason(Game.FixtureId, 9, fouls));
    }

    [Fact]
    public void A_disqualifying_technical_pair_marks_the_second_technical_as_game_disqualification_on_the_scoresheet()
    {
        var fouls = new[] { PlayerFoul(9, ActionSubtypeDto.Technical), PlayerFoul(9, ActionSubtypeDto.Technical) };

        var calculated = Tracker().CalculateFouls(Game.FixtureId, fouls);

        Assert.Equal(EjectionReason.TechnicalMaxCount, calculated.Team1PlayersEjected[9]);
        // The second technical, matched by its id, is the one that gets the GameDisqualification
        // notation.
        Assert.Contains(calculated.Team1PlayersFouls[9], n => n.FoulId == fouls[1].Id && n.Type == FoulNotationType.GameDisqualification);
    }

    [Theory]
    [InlineData(FoulSubtype.Double, ActionSubtypeDto.DoublePersonal)]
    [InlineData(FoulSubtype.Technical, ActionSubtypeDto.Technical)]
    [InlineData(FoulSubtype.CoachTechnicalCategory1, ActionSubtypeDto.CoachTechnicalCategory1)]
    public void Rule_foul_subtypes_and_feed_subtypes_map_both_ways(FoulSubtype rule, ActionSubtypeDto feed)
    {
        // Each case must map in both directions to the same pair.
        Assert.Equal(feed, rule.ToActionSubtype());
        Assert.Equal(rule, feed.ToRuleSubtype());
    }

    [Fact]
    public void A_feed_subtype_that_is_no_foul_has_no_rule_subtype()
    {
        // Dunk has no foul subtype, and the conversion throws instead of returning a default.
        Assert.Throws<ArgumentOutOfRangeException>(() => ActionSubtypeDto.Dunk.ToRuleSubtype());
    }
}
