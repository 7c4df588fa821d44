/*
 * Drives the ice hockey compatibility aggregators through one in-memory event stream and checks
 * power plays, penalties, play-by-play text, penalty shots and the binary pak output. The
 * constructor builds the shared aggregators first, then layers the compatibility aggregators and
 * the pak content builder on them. It then publishes game details, ruleset, teams, players,
 * starting lineups and the first period, so each test begins in period one. Every event goes
 * through one Publish helper with a shared sequence counter. ServeMinor records the last foul
 * serve so the next penalty or goal can link back to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.GameInfo;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.GoalieSubs;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.Goals;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.Penalties;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PenaltyShot;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PlayByPlay;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PlayByPlay.Models;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.RuleSet;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.StartingLineup;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak;
using QuadeTra.LiveStats.IceHockey.Domain.Events;
using QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.FaceOffs;
using QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Goals;
using QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Penalties;
using QuadeTra.LiveStats.IceHockey.Domain.Events.GameControls.Periods;
using QuadeTra.LiveStats.IceHockey.Domain.Events.GameSetups;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Locations;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.GoaliesOnIce;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.GoalTypes;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.Scoreboards;
using Xunit;
using CompatPowerPlayAggregator = QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PowerPlay.PowerPlayAggregator;
using Foul = QuadeTra.LiveStats.IceHockey.Domain.Shared.Penalties.Foul;
using SharedPowerPlayAggregator = QuadeTra.LiveStats.IceHockey.SharedAggregators.PowerPlay.PowerPlayAggregator;

namespace AmericanFootballIceHockey.Tests;

/// <summary>
/// The ice hockey compatibility part (200) on a recorded game: its aggregators joined as the feed
/// needs them, fed through one event stream.
/// </summary>
public class IceHockeyCompatibilityTests
{
    /// <summary>
    /// Fixture id used for every published event and every query.
    /// </summary>
    private const string FixtureId = "0123456789abcdef";
    private readonly InMemoryEventStreamSubscriber stream = new();
    private readonly Guid periodId = Guid.NewGuid();
    private readonly Guid homeScorer = Guid.NewGuid();
    private readonly Guid awaySkater = Guid.NewGuid();
    /// <summary>
    /// These four are fields because tests query them directly; the same instances also feed the
    /// pak builder.
    /// </summary>
    private readonly CompatPowerPlayAggregator powerPlays;
    private readonly IOutputContentBuilder pak;
    private readonly PenaltiesAggregator penalties;
    private readonly PlayByPlayAggregator playByPlay;
    /// <summary>
    /// Id of the most recent foul serve start. It is null until the first ServeMinor and is passed
    /// as the previous action of later penalties and goals.
    /// </summary>
    private Guid? lastActionId;
    /// <summary>
    /// Shared by reference with every Publish call, so all events in a test get one running
    /// sequence.
    /// </summary>
    private int sequenceNo;

    public IceHockeyCompatibilityTests()
    {
        // Construction follows dependencies: each aggregator takes the ones built before it, all
        // on the same stream.
        var actionLog = new ActionLogAggregator(stream);
        var sharedPowerPlays = new SharedPowerPlayAggregator(stream, actionLog);
        var goaliesOnIce = new GoaliesOnIceAggregator(stream, actionLog);
        var goalTypes = new GoalTypesAggregator(stream, actionLog, sharedPowerPlays, goaliesOnIce);
        var boxScore = new BoxScoreAggregator(stream, actionLog, sharedPowerPlays, goalTypes);
        var scoreboard = new ScoreboardAggregator(stream, actionLog);
        // Play-by-play takes most of the shared aggregators, so it is built after all of them.
        playByPlay = new PlayByPlayAggregator(stream, actionLog, sharedPowerPlays, boxScore, goaliesOnIce, goalTypes, scoreboard);
        powerPlays = new CompatPowerPlayAggregator(stream, sharedPowerPlays);
        penalties = new PenaltiesAggregator(stream, actionLog);
        // The pak builder reads from every compatibility aggregator passed here.
        pak = new PakContentBuilder(
            new GameInfoAggregator(stream), new RulesetAggregator(stream), new GoalieSubstitutionsAggregator(stream, actionLog),
            new StartingLineupAggregator(stream), penalties,
            new PenaltyShotAggregator(stream, actionLog, goaliesOnIce, goalTypes, boxScore), boxScore, powerPlays,
            new GoalsAggregator(stream, actionLog, playByPlay, goalTypes), playByPlay);

        Publish(new GameDetailsUpdatedEvent(new GameDetails { Number = 7, MatchId = 42, City = "Boston", ScheduledOn = new DateTime(2024, 1, 5, 19, 0, 0) }));
        // Three 20-minute periods, with a minor lasting 2 minutes; the penalty test expects that
        // duration.
        Publish(new RulesetUpdatedEvent(new Ruleset
        {
            NumberOfRegularPeriods = 3,
            PeriodLengthMinutes = 20,
            PenaltyDurations = new[] { new PenaltyDuration { PenaltyType = PenaltyType.Minor, Duration = 2 } }
        }));
        Publish(new TeamDetailsUpdatedEvent(Team(TeamId.TeamOne, TeamAdvantage.Home, "BOS"), Team(TeamId.TeamTwo, TeamAdvantage.Away, "NYR")));
        Guid homeGoalie = Guid.NewGuid(), awayGoalie = Guid.NewGuid();
        // Home players get jerseys 9 and 30 and away players 17 and 31; the pak and faceoff texts
        // show these numbers.
        Publish(new TeamPlayersUpdatedEvent(
            new[] { Player(homeScorer, "9", PlayerPosition.Center), Player(homeGoalie, "30", PlayerPosition.Goalie) },
            new[] { Player(awaySkater, "17", PlayerPosition.LeftWing), Player(awayGoalie, "31", PlayerPosition.Goalie) }));
        // Starting lineups list each team's skater and goalie.
        Publish(new StartingLineupsSetEvent(new[] { homeScorer, homeGoalie }, new[] { awaySkater, awayGoalie }));
        // The first period is published under periodId, which later faceoffs, penalties and goals
        // reference.
        Publish(new FirstPeriodSetUpEvent(), periodId);
    }

    [Fact]
    public void A_power_play_opens_on_a_served_minor_and_closes_when_the_other_team_serves_one()
    {
        // A home minor at 15:00 gives the away team the advantage; the power play is still open,
        // shown by end period 0.
        ServeMinor(TeamId.TeamOne, homeScorer, TimeSpan.FromMinutes(15));

        var open = powerPlays.GetPowerPlays(FixtureId).Single();
        Assert.Equal(TeamAdvantage.Away, open.TeamAdvantage);
        Assert.Equal(TimeSpan.FromMinutes(15), open.StartTime);
        Assert.Equal(0, open.EndPeriodSequenceNumber);

        // An away minor at 14:00 closes that same power play, so it ends in period 1 at 14:00 and
        // no second one is listed.
        ServeMinor(TeamId.TeamTwo, awaySkater, TimeSpan.FromMinutes(14));

        var closed = powerPlays.GetPowerPlays(FixtureId).Single();
        Assert.Equal((1, TimeSpan.FromMinutes(14)), (closed.EndPeriodSequenceNumber, closed.EndTime));
    }

    [Fact]
    public void A_recorded_game_is_written_as_a_pak_file_with_the_goal_scored_by_the_home_team()
    {
        // An away minor puts the home team on the power play before the goal; the goal links to
        // that serve through lastActionId.
        ServeMinor(TeamId.TeamTwo, awaySkater, TimeSpan.FromMinutes(15));
        var goalId = Guid.NewGuid();
        Publish(new GoalScoredEvent(new IceLocation(), periodId, TeamId.TeamOne, lastActionId!.Value, TimeSpan.FromMinutes(14)), goalId);
        Publish(new GoalScoringPlayerAssignedEvent(homeScorer), goalId);
        // The goal is scored, given its scorer and confirmed as three events on one aggregate.
        Publish(new GoalConfirmedEvent(), goalId);

        var content = pak.BuildOutputContent(FixtureId);

        // ASCII maps one byte to one character, so text offsets found by IndexOf are also byte
        // offsets into content.
        var text = Encoding.ASCII.GetString(content);
        Assert.Contains("VERSION ", text);
        Assert.Contains("BOS", text);
        // The scoring block holds a blank record and the goal: home team (1), scorer "9", 12:00.
        var scoring = text.IndexOf("SCORING ", StringComparison.Ordinal);
        Assert.True(scoring > 0);
        // The Int16 straight after the 8-character label is the record count, expected to be 2.
        Assert.Equal(2, BitConverter.ToInt16(content, scoring + 8));
        // Searches after the count for the scorer's jersey text followed by a space and a NUL
        // byte; the team number is the Int16 just before it.
        var goal = text.IndexOf("9 \0", scoring + 10, StringComparison.Ordinal);
        Assert.Equal(1, BitConverter.ToInt16(content, goal - 2));
    }

    [Fact]
    public void A_served_minor_is_listed_with_team_player_length_and_the_minor_and_power_play_flags()
    {
        // An away minor that starts a power play, served by the away skater.
        ServeMinor(TeamId.TeamTwo, awaySkater, TimeSpan.FromMinutes(15));

        var penalty = penalties.GetPenalties(FixtureId).Single();
        Assert.Equal(TeamAdvantage.Away, penalty.TeamAdvantage);
        Assert.Equal("17", penalty.PenaltyPlayerJerseyNumber);
        Assert.Equal(2, penalty.PenaltyDuration);
        // Both flags are expected together, combined bitwise.
        Assert.Equal(PenaltyFlag.Minor | PenaltyFlag.StartsPowerPlay, penalty.PenaltyFlag);
    }

    [Fact]
    public void A_faceoff_won_before_both_players_are_entered_still_gives_its_play_text()
    {
        var faceOffId = Guid.NewGuid();
        // Faceoff at 18:00 with only the home player set; no away player is ever entered.
        Publish(new FaceOffCalledEvent { PeriodId = periodId, GameClock = TimeSpan.FromMinutes(18) }, faceOffId);
        Publish(new FaceOffPlayerSetEvent(homeScorer, TeamId.TeamOne), faceOffId);
        Publish(new FaceOffWinnerSetEvent(TeamId.TeamOne), faceOffId);

        var text = playByPlay.GetPlays(FixtureId).OfType<AggregatedFaceOffPlay>().Single().GetPlayText();

        // The missing opponent leaves an empty name before vs, and the home player and team appear
        // from the setup data.
        Assert.EndsWith("] Faceoff  vs Player9, A won by BOS.", text);
    }

    [Fact]
    public void A_penalty_shot_logged_before_the_starting_lineups_are_set_is_listed_with_no_goalie()
    {
        // The value is used directly, without the stream, with only the home team's details.
        var value = new PenaltyShotValue(FixtureId);
        value.UpdateTeamDetails(Team(TeamId.TeamOne, TeamAdvantage.Home, "BOS"));
        var shot = new PenaltyShotAction(Guid.NewGuid(), periodId, TimeSpan.FromMinutes(15), TeamId.TeamOne, 1, 1, PeriodType.Regulation, 1, TeamId.TeamOne);

        // With no starting lineups and no goalie change yet, neither team has a goalie entry.
        value.AddOrUpdatePenaltyShot(shot, new GoaliesOnIce(new Dictionary<TeamId, Guid?>()), null);

        // No goalie can be found, so the listed shot has a null GoalieId rather than failing.
        Assert.Null(Assert.Single(value.GetPenaltyShots()).GoalieId);
    }

    /// <summary>
    /// Publishes a called penalty, its confirmation with one minor foul, and the start of that
    /// foul's serve, all under the penalty's aggregate id. The serve start id is shared by the foul
    /// and the started event, which links them, and it becomes lastActionId for the next call.
    /// </summary>
    private void ServeMinor(TeamId teamId, Guid playerId, TimeSpan gameClock)
    {
        var penaltyId = Guid.NewGuid();
        var serveStartId = Guid.NewGuid();
        // Links to the previous action, which is null for the first penalty of a test.
        Publish(new PenaltyCalledEvent(periodId, lastActionId, gameClock, null), penaltyId);
        Publish(new PenaltyConfirmedEvent(new[]
        {
            new Foul
            {
                TeamId = teamId, PlayerId = playerId, PenaltyType = PenaltyType.Minor, StartsPowerPlay = true,
                FoulServeStartId = serveStartId, FoulServeEndId = Guid.NewGuid()
            }
        }), penaltyId);
        // Boarding is the foul type, and the serve starts at the same clock time as the call.
        Publish(new FoulServeStartedEvent(serveStartId, penaltyId, penaltyId, periodId, gameClock, playerId, teamId, FoulType.Boarding), penaltyId);
        lastActionId = serveStartId;
    }

    /// <summary>
    /// Every name and code field gets the same code string.
    /// </summary>
    private static TeamDetails Team(TeamId teamId, TeamAdvantage advantage, string code) => new()
    {
        TeamId = teamId, TeamAdvantage = advantage, Name = code, ShortName = code, ShortCode = code, LongCode = code
    };

    /// <summary>
    /// The last name is built from the jersey, so jersey 9 reads as Player9 in play texts.
    /// </summary>
    private static Player Player(Guid id, string jersey, PlayerPosition position) => new()
    {
        Id = id, FirstName = "A", LastName = "Player" + jersey, JerseyNumber = jersey, Position = position, Active = true,
        SeasonStatistics = new PlayerStatistics()
    };

    /// <summary>
    /// Publishes under the test fixture and advances the shared sequence counter by reference;
    /// events with no aggregate id pass null.
    /// </summary>
    private void Publish(IceHockeyEvent @event, Guid? aggregateId = null) =>
        stream.Publish(FixtureId, @event, aggregateId, ref sequenceNo);
}
