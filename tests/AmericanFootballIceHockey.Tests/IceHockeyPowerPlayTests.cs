/*
 * Tests the power play aggregator by sending ice hockey events through an in-memory stream and
 * reading back each team's fouls and the last PowerPlayUpdated arguments. The constructor builds
 * the action log aggregator first because the power play aggregator takes it as a dependency. It
 * then records every update and publishes a ruleset with a two-minute minor and the first period.
 * CallMinor publishes a called penalty, its confirmation with one minor foul and, unless told not
 * to, the start of the serve, all under one penalty aggregate id. The tests then check scheduled
 * end clocks, skaters on ice, the team with the advantage and waiting players.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.IceHockey.Domain.Events;
using QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Penalties;
using QuadeTra.LiveStats.IceHockey.Domain.Events.GameControls.Periods;
using QuadeTra.LiveStats.IceHockey.Domain.Events.GameSetups;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.PowerPlay;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.PowerPlay.Models;
using Xunit;
using Foul = QuadeTra.LiveStats.IceHockey.Domain.Shared.Penalties.Foul;

namespace AmericanFootballIceHockey.Tests;

public class IceHockeyPowerPlayTests
{
    private const string FixtureId = "f1";
    private readonly InMemoryEventStreamSubscriber stream = new();
    private readonly PowerPlayAggregator powerPlays;
    private readonly Guid periodId = Guid.NewGuid();
    /// <summary>
    /// Only the most recent update is kept, so assertions describe the state after the last event a
    /// test published.
    /// </summary>
    private PowerPlayUpdatedEventArgs lastUpdate;
    /// <summary>
    /// Passed by ref to the stream extension, which pre-increments it, so the first event of a test
    /// gets sequence number 1.
    /// </summary>
    private int sequenceNo;

    public IceHockeyPowerPlayTests()
    {
        var actionLog = new ActionLogAggregator(stream);
        powerPlays = new PowerPlayAggregator(stream, actionLog);
        powerPlays.PowerPlayUpdated += (_, e) => lastUpdate = e;

        // The Minor duration of 2 is what turns a serve started at 15:00 into a scheduled end of
        // 13:00 in the tests below.
        Publish(new RulesetUpdatedEvent(new Ruleset
        {
            NumberOfRegularPeriods = 3,
            PeriodLengthMinutes = 20,
            PenaltyDurations = new[] { new PenaltyDuration { PenaltyType = PenaltyType.Minor, Duration = 2 } }
        }));
        // Published under periodId so that every penalty and serve event can name this period.
        Publish(new FirstPeriodSetUpEvent(), periodId);
    }

    private void Publish(IceHockeyEvent @event, Guid? aggregateId = null) =>
        stream.Publish(FixtureId, @event, aggregateId, ref sequenceNo);

    private void CallMinor(TeamId teamId, Guid playerId, TimeSpan gameClock, bool serveNow = true)
    {
        // penaltyId is the aggregate id of the call, the confirmation and the serve. serveStartId
        // ties the foul's FoulServeStartId to the FoulServeStartedEvent that starts it.
        var penaltyId = Guid.NewGuid();
        var serveStartId = Guid.NewGuid();
        Publish(new PenaltyCalledEvent(periodId, null, gameClock, null), penaltyId);
        Publish(new PenaltyConfirmedEvent(new[]
        {
            new Foul
            {
                TeamId = teamId, PlayerId = playerId, PenaltyType = PenaltyType.Minor, StartsPowerPlay = true,
                FoulServeStartId = serveStartId, FoulServeEndId = Guid.NewGuid()
            }
        }), penaltyId);
        // With serveNow false the foul is confirmed but no serve starts, which is how the last
        // test produces a waiting player.
        if (serveNow)
            Publish(new FoulServeStartedEvent(serveStartId, penaltyId, penaltyId, periodId, gameClock, playerId, teamId, FoulType.Boarding), penaltyId);
    }

    [Fact]
    public void Served_minor_puts_the_other_team_on_the_power_play_until_its_scheduled_end()
    {
        // A minor served from 15:00 on the counting-down clock, 2 minutes long, is scheduled to
        // end at 15 - 2 = 13:00.
        CallMinor(TeamId.TeamOne, Guid.NewGuid(), TimeSpan.FromMinutes(15));

        var foul = powerPlays.GetTeamFouls(FixtureId, TeamId.TeamOne).Single();
        Assert.Equal(FoulStatus.Started, foul.FoulStatus);
        Assert.Equal(TimeSpan.FromMinutes(13), foul.ScheduledFoulEndGameClock);
        Assert.Equal(4, lastUpdate.TeamOnePlayersOnIce);
        Assert.Equal(5, lastUpdate.TeamTwoPlayersOnIce);
        Assert.Equal(TeamId.TeamTwo, lastUpdate.TeamWithAdvantage);
    }

    [Fact]
    public void Third_player_of_a_team_waits_and_a_second_foul_of_a_player_follows_the_first()
    {
        var first = Guid.NewGuid();
        // Trace: the first player serves from 15:00 to 13:00. His second minor at 14:00 cannot
        // start before 13:00, so it ends at 11:00. A new player serves from 14:00. A fourth minor
        // is confirmed without a serve.
        CallMinor(TeamId.TeamOne, first, TimeSpan.FromMinutes(15));
        CallMinor(TeamId.TeamOne, first, TimeSpan.FromMinutes(14));
        CallMinor(TeamId.TeamOne, Guid.NewGuid(), TimeSpan.FromMinutes(14));
        CallMinor(TeamId.TeamOne, Guid.NewGuid(), TimeSpan.FromMinutes(14), serveNow: false);

        // The first player's second minor starts when his first ends (13:00) and ends at 11:00.
        var firstPlayerEnds = powerPlays.GetTeamFouls(FixtureId, TeamId.TeamOne)
            .Where(x => x.PlayerId == first).Select(x => x.ScheduledFoulEndGameClock).OrderByDescending(x => x);
        Assert.Equal(new[] { TimeSpan.FromMinutes(13), TimeSpan.FromMinutes(11) }, firstPlayerEnds);
        // Two players serve, so the team keeps three skaters and the third player's minor waits.
        Assert.Equal(3, lastUpdate.TeamOnePlayersOnIce);
        Assert.Single(lastUpdate.TeamOneWaitingPlayers);
    }
}
