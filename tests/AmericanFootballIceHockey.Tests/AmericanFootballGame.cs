/*
 * Builds the American football aggregator graph for tests in an Autofac container around a given
 * event stream, and stamps events so they arrive as one fixture in sequence. The constructor
 * registers AutoMapper profiles, the stream, a league ruleset and the aggregators, flaggers and
 * penalty services as singletons. It resolves the play, statistics and score services, then
 * bootstraps the stream for the fixture. Every event should pass through Stamp in publish order,
 * because one shared counter hands out increasing sequence numbers. SnapPlay uses Stamp to build a
 * drive, a play, its snap and a play start.
 */
using System;
using System.Collections.Generic;
using Autofac;
using AutoMapper.Contrib.Autofac.DependencyInjection;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Drive;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Plays;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Snap;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Flagging;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.GameSetups;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Mappers;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Penalties;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Penalties.Enforcements;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayEnd;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Properties;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Resources;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Scores;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Calculators;
using QuadeTra.LiveStats.DataContracts.Events;

namespace AmericanFootballIceHockey.Tests;

/// <summary>
/// 178's aggregators joined as 175's registration module joins them, on one event stream.
/// </summary>
internal sealed class AmericanFootballGame
{
    /// <summary>
    /// Fixture id stamped on every event, used to bootstrap the stream, and used by tests when they
    /// query the services.
    /// </summary>
    public const string Fixture = "af-1";
    /// <summary>
    /// Period used by SnapPlay and by tests that add play events.
    /// </summary>
    public static readonly Period FirstQuarter = new() { Number = 1, Type = PeriodType.Regular };

    /// <summary>
    /// Shared sequence counter; it starts at 0, so the first stamped event gets 1.
    /// </summary>
    private int sequenceNo;

    public AmericanFootballGame(IEventStreamSubscriber stream)
    {
        var builder = new ContainerBuilder();
        // Scans the shared aggregators' assembly for mapping profiles.
        builder.RegisterAutoMapper(false, typeof(SharedAggregatorsProfile).Assembly);
        builder.RegisterInstance(stream).As<IEventStreamSubscriber>();
        // Registered against its interfaces as one instance, so every component asking for a
        // ruleset interface gets this ruleset.
        builder.RegisterType<AltavanLeagueRuleset>().AsImplementedInterfaces().SingleInstance();
        builder.Register(_ => new ResourceManagerMediator<Resources>(Resources.ResourceManager)).As<IResourceManager<Resources>>();
        // Each type is registered as itself and as every interface it implements, with one
        // instance per container. A component and whoever depends on it, through either its class
        // or an interface, share the same object.
        foreach (var type in new[]
                 {
                     typeof(GameSetupAggregator), typeof(ActionLogAggregator), typeof(ScoreAggregator), typeof(PlayStatisticsAggregator),
                     typeof(PlayStatisticsCalculator), typeof(PlayEndService), typeof(GameActionAndPlayFlagger), typeof(NextPlayFlagger),
                     typeof(GameClockPlayFlagger), typeof(ExceedingTimeoutFlagger), typeof(InvalidScoringPossessionFlagger),
                     typeof(MissingPlayerFlagger), typeof(MissingYardLineFlagger), typeof(OvertimeGameActionFlagger),
                     typeof(HolderPositionFlagger), typeof(DefaultPenaltyEnforcementStrategy), typeof(DefaultEnforcementSpotResolver),
                     typeof(PenaltyEnforcementService)
                 })
        {
            builder.RegisterType(type).AsSelf().AsImplementedInterfaces().SingleInstance();
        }

        var container = builder.Build();
        // Resolving these services builds them along with the registered components they depend
        // on.
        Plays = container.Resolve<IPlayService>();
        Statistics = container.Resolve<IPlayStatisticsService>();
        Scores = container.Resolve<IScoreService>();
        // Bootstrap runs last, after the container has built the resolved services.
        stream.Bootstrap(Fixture);
    }

    public IPlayService Plays { get; }
    public IPlayStatisticsService Statistics { get; }
    public IScoreService Scores { get; }

    /// <summary>Gives the event the fixture, the aggregate id and the next sequence number.</summary>
    public T Stamp<T>(T @event, Guid aggregateId) where T : AmericanFootballEvent
    {
        @event.FixtureId = Fixture;
        @event.AggregateId = aggregateId;
        // Pre-increment, so numbers run 1, 2, 3 in the order Stamp is called, not the order events
        // are published.
        @event.SequenceNo = ++sequenceNo;
        @event.UtcEventTime = DateTime.UtcNow;
        // A fresh correlation id for each event.
        @event.Metadata = new EventMetadata { CorrelationId = Guid.NewGuid() };
        return @event;
    }

    /// <summary>A drive of team one and its snap play from the given line, snapped and started.</summary>
    public List<AmericanFootballEvent> SnapPlay(Guid driveId, Guid playId, Guid snapId, PlayType playType, YardLine lineOfScrimmage) => new()
    {
        Stamp(new DriveAddedEvent(null, TeamId.TeamOne), driveId),
        Stamp(new PlayAddedEvent
        {
            DriveId = driveId, PlayType = playType, TeamId = TeamId.TeamOne, LineOfScrimmage = lineOfScrimmage,
            DownNumber = playType == PlayType.Snap ? DownNumber.First : null,
            FirstDownLine = playType == PlayType.Snap ? new YardLine(lineOfScrimmage.TeamId, lineOfScrimmage.Yards + 10) : null,
            Period = FirstQuarter
        }, playId),
        Stamp(new SnapAddedEvent(FirstQuarter, driveId, playId, Guid.Empty, SnapFormation.Shotgun, false, 12), snapId),
        Stamp(new PlayStartedEvent(), playId)
    };
}
