using System;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.IceHockey.Domain.Events;
using QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Goals;
using QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Substitution;
using QuadeTra.LiveStats.IceHockey.Domain.Events.GameControls.Periods;
using QuadeTra.LiveStats.IceHockey.Domain.Events.GameSetups;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Locations;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.GoaliesOnIce;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.GoalTypes;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.GoalTypes.Models;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.PowerPlay;
using Xunit;

namespace AmericanFootballIceHockey.Tests;

/// <summary>
/// The ice hockey shared aggregators (203) joined as the programs join them: box score, goal
/// types and goalies on ice, fed through one event stream.
/// </summary>
public class IceHockeySharedAggregatorsTests
{
    private const string FixtureId = "f1";
    private readonly InMemoryEventStreamSubscriber stream = new();
    private readonly BoxScoreAggregator boxScore;
    private readonly GoalTypesAggregator goalTypes;
    /// <summary>
    /// Carries the overtime goal's period into ScoreConfirmedGoal, while the other tests use this
    /// first period.
    /// </summary>
    private readonly Guid periodId = Guid.NewGuid();
    private readonly Guid homeSkater = Guid.NewGuid();
    private readonly Guid homeGoalie = Guid.NewGuid();
    private readonly Guid awayGoalie = Guid.NewGuid();
    /// <summary>
    /// Last arguments of CurrentGoaliesOnIceUpdated. It stays null until the aggregator raises the
    /// event.
    /// </summary>
    private GoaliesOnIceUpdatedEventArgs lastGoalies;
    private int sequenceNo;

    public IceHockeySharedAggregatorsTests()
    {
        // Order matters: each constructor takes the aggregators it reads, so the action log comes
        // first, power play and goalies on ice next, then goal types and finally the box score.
        // All of them are given the same stream.
        var actionLog = new ActionLogAggregator(stream);
        var powerPlays = new PowerPlayAggregator(stream, actionLog);
        var goaliesOnIce = new GoaliesOnIceAggregator(stream, actionLog);
        goaliesOnIce.CurrentGoaliesOnIceUpdated += (_, e) => lastGoalies = e;
        goalTypes = new GoalTypesAggregator(stream, actionLog, powerPlays, goaliesOnIce);
        boxScore = new BoxScoreAggregator(stream, actionLog, powerPlays, goalTypes);

        // IsOvertimeSuddenDeathGoalEnabled is the setting the overtime test depends on. No penalty
        // durations are given here.
        Publish(new RulesetUpdatedEvent(new Ruleset { NumberOfRegularPeriods = 3, PeriodLengthMinutes = 20, IsOvertimeSuddenDeathGoalEnabled = true }));
        Publish(new TeamDetailsUpdatedEvent(
            new TeamDetails { TeamId = TeamId.TeamOne, TeamAdvantage = TeamAdvantage.Home, Name = "Home" },
            new TeamDetails { TeamId = TeamId.TeamTwo, TeamAdvantage = TeamAdvantage.Away, Name = "Away" }));
        // The first period gets its own aggregate id, which regular-time goals pass as their
        // PeriodId.
        Publish(new FirstPeriodSetUpEvent(), periodId);
    }

    [Fact]
    public void Box_score_before_the_rosters_arrive_reads_zero_totals()
    {
        // No rosters or lineups are published in this test, yet both teams must be present in
        // Teams with zero totals.
        var teams = boxScore.GetBoxScore(FixtureId).Teams;

        Assert.Equal(0, teams[TeamId.TeamOne].Goals);
        Assert.Equal(0, teams[TeamId.TeamTwo].Saves);
    }

    [Fact]
    public void Unassisted_goal_counts_once_against_the_goalie_however_often_the_box_score_is_read()
    {
        SetRostersAndLineups();
        ScoreConfirmedGoal(periodId, TimeSpan.FromMinutes(15));

        // The first read is discarded. The second must show the same count, so a read may not add
        // the goal to the totals again.
        boxScore.GetBoxScore(FixtureId);
        var awayTeam = boxScore.GetBoxScore(FixtureId).Teams[TeamId.TeamTwo];

        // The home skater scores against the away goalie, and no assist event follows, so the away
        // team has allowed exactly one unassisted goal.
        Assert.Equal(1, awayTeam.UnassistedGoalsAllowed);
    }

    [Fact]
    public void Overtime_goal_is_a_sudden_death_goal_when_the_ruleset_says_so()
    {
        SetRostersAndLineups();
        var overtimeId = Guid.NewGuid();
        // The overtime period is published under its own aggregate id overtimeId with
        // PeriodType.Overtime, and the goal below is scored in it.
        Publish(new NextPeriodSetupEvent(periodId, 4, 1, PeriodType.Overtime), overtimeId);

        var goalId = ScoreConfirmedGoal(overtimeId, TimeSpan.FromMinutes(3));

        Assert.Contains(GoalType.SuddenDeath, goalTypes.GetGoalTypesForGoal(FixtureId, goalId).GoalTypes);
    }

    [Fact]
    public void Goalie_change_logged_before_the_starting_lineups_reports_the_new_goalie()
    {
        // Rosters are published, but no StartingLineupsSetEvent is, so no goalie is on the ice
        // yet.
        Publish(new TeamPlayersUpdatedEvent(
            new[] { Player(homeSkater, PlayerPosition.Center), Player(homeGoalie, PlayerPosition.Goalie) },
            new[] { Player(awayGoalie, PlayerPosition.Goalie) }));

        // A ChangingGoalies substitution for team one that brings in homeGoalie. Team two has no
        // goalie change and no lineup, so it is expected to stay null.
        Publish(new PlayerSubstitutedEvent(periodId, null, TeamId.TeamOne, TimeSpan.FromMinutes(18), SubstitutionType.ChangingGoalies, null, homeGoalie));

        Assert.Equal(homeGoalie, lastGoalies.TeamOneGoalieId);
        Assert.Null(lastGoalies.TeamTwoGoalieId);
    }

    private void SetRostersAndLineups()
    {
        Publish(new TeamPlayersUpdatedEvent(
            new[] { Player(homeSkater, PlayerPosition.Center), Player(homeGoalie, PlayerPosition.Goalie) },
            new[] { Player(awayGoalie, PlayerPosition.Goalie) }));
        // The home lineup holds the skater and the goalie, and the away lineup holds only its
        // goalie, who concedes the goals in these tests.
        Publish(new StartingLineupsSetEvent(new[] { homeSkater, homeGoalie }, new[] { awayGoalie }));
    }

    /// <summary>A home goal by the home skater, with no assists.</summary>
    private Guid ScoreConfirmedGoal(Guid goalPeriodId, TimeSpan gameClock)
    {
        // The goal is one aggregate: scored, then a scorer assigned, then confirmed, all under
        // goalId. A default IceLocation is enough for these assertions.
        var goalId = Guid.NewGuid();
        Publish(new GoalScoredEvent { Location = new IceLocation(), PeriodId = goalPeriodId, TeamId = TeamId.TeamOne, GameClock = gameClock }, goalId);
        Publish(new GoalScoringPlayerAssignedEvent(homeSkater), goalId);
        Publish(new GoalConfirmedEvent(), goalId);
        return goalId;
    }

    /// <summary>
    /// Only the id and position vary. Every player is active, with the same name and jersey number.
    /// </summary>
    private static Player Player(Guid id, PlayerPosition position) => new()
    {
        Id = id, FirstName = "A", LastName = "Player", JerseyNumber = "1", Position = position, Active = true
    };

    private void Publish(IceHockeyEvent @event, Guid? aggregateId = null) =>
        stream.Publish(FixtureId, @event, aggregateId, ref sequenceNo);
}
