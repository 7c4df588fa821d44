/*
 * Feeds events for one American football fixture to the aggregators and checks what they derive:
 * rush yards, scores, the next play's type, down and spot, penalty walk-offs, statistics
 * filtering, period order, flags, try results and how a drive was obtained. Event tests publish
 * through an in-memory stream into an AmericanFootballGame built on that stream, then read its
 * Statistics, Scores and Plays views right after publishing. The other tests build plays and
 * actions by hand and call a service, filter, calculator, flagger or handler directly. Events go
 * out in game order: the snapped play first, then each action followed by the events that refer to
 * it.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Common;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Drive;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.EndOfPlay;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.FieldGoal;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Kickoff;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Plays;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Rush;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Tackle;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Touchdown;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Penalties;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Flagging;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Penalties;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Penalties.Enforcements;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Calculators;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Drives.Handlers;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Drives.Models;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;
using Xunit;

namespace AmericanFootballIceHockey.Tests;

public class AmericanFootballAggregatorsTests
{
    /// <summary>
    /// Shared by every Publish call and by the game built on it, so events sent here reach that
    /// game's aggregators.
    /// </summary>
    private readonly InMemoryEventStreamSubscriber stream = new();
    private readonly AmericanFootballGame game;

    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts with an empty stream and a
    /// fresh game.
    /// </summary>
    public AmericanFootballAggregatorsTests() => game = new AmericanFootballGame(stream);

    /// <summary>
    /// Sends the events one at a time in the order given; later events, such as a player
    /// assignment, use ids that earlier ones set up.
    /// </summary>
    private void Publish(params QuadeTra.LiveStats.AmericanFootball.Domain.Events.AmericanFootballEvent[] events)
    {
        foreach (var @event in events)
        {
            stream.PublishEvent(@event);
        }
    }

    [Fact]
    public void Recorded_touchdown_run_gives_the_rush_yards_the_score_and_a_try_next()
    {
        // The rush, its player assignment and the touchdown's parent all carry the rush id, which
        // is what ties them to one action.
        Guid drive = Guid.NewGuid(), play = Guid.NewGuid(), snap = Guid.NewGuid(), rush = Guid.NewGuid();
        Publish(game.SnapPlay(drive, play, snap, PlayType.Snap, new YardLine(TeamId.TeamOne, 25)).ToArray());
        Publish(game.Stamp(new RushAddedEvent(AmericanFootballGame.FirstQuarter, drive, play, snap), rush),
            game.Stamp(new PlayerOrTeamAssignedEvent(new PlayerOrTeam(22)), rush),
            game.Stamp(new TouchdownAddedEvent(AmericanFootballGame.FirstQuarter, drive, play, rush, TeamId.TeamOne), Guid.NewGuid()));

        // Statistics, scores and plays are all looked up by the fixture and the play id.
        Assert.True(game.Statistics.TryGetPlayStatistics(AmericanFootballGame.Fixture, play, out var statistics));
        var run = Assert.Single(statistics.Rushes);
        // From team one's own 25, a touchdown covers the remaining 100 − 25 = 75 yards, credited
        // to player 22.
        Assert.Equal((22L, 75, true), (run.PlayerOrTeam.PlayerId, run.Distance, run.Touchdown));
        Assert.Equal(ScoringType.Touchdown, statistics.Score.ScoringType);
        // The touchdown alone is worth 6 points; the try that follows is a separate play, which is
        // why the next play definition is a Try.
        Assert.Equal(6, game.Scores.GetTotalScore(AmericanFootballGame.Fixture, TeamId.TeamOne));
        Assert.True(game.Plays.TryGetPlay(AmericanFootballGame.Fixture, play, out var played));
        Assert.Equal(PlayType.Try, played.NextPlayDefinition.PlayType);
    }

    [Fact]
    public void Kick_is_worth_a_field_goal_from_a_snap_and_the_extra_point_on_a_try()
    {
        // The same made kick on two play types: from a snap it scores 3 as a field goal, and on a
        // try it scores 1 as an extra point.
        foreach (var (playType, points, scoring) in new[] { (PlayType.Snap, 3, ScoringType.FieldGoal), (PlayType.Try, 1, ScoringType.ExtraPointKick) })
        {
            // A fresh instance per case keeps the first kick's score out of the second case's
            // total.
            var kicking = new AmericanFootballAggregatorsTests();
            Guid drive = Guid.NewGuid(), play = Guid.NewGuid(), snap = Guid.NewGuid(), kick = Guid.NewGuid();
            kicking.Publish(kicking.game.SnapPlay(drive, play, snap, playType, new YardLine(TeamId.TeamTwo, 15)).ToArray());
            kicking.Publish(kicking.game.Stamp(new FieldGoalAddedEvent(AmericanFootballGame.FirstQuarter, drive, play, snap), kick),
                kicking.game.Stamp(new FieldGoalResultSetEvent(FieldGoalResult.Made), kick));

            // The points are read from team one's total.
            Assert.Equal(points, kicking.game.Scores.GetTotalScore(AmericanFootballGame.Fixture, TeamId.TeamOne));
            kicking.game.Statistics.TryGetPlayStatistics(AmericanFootballGame.Fixture, play, out var statistics);
            Assert.Equal(scoring, statistics.Score.ScoringType);
        }
    }

    [Fact]
    public void Tackle_short_of_the_line_to_gain_gives_the_next_down_at_the_tackle_spot()
    {
        Guid drive = Guid.NewGuid(), play = Guid.NewGuid(), snap = Guid.NewGuid(), rush = Guid.NewGuid(), tackle = Guid.NewGuid();
        Publish(game.SnapPlay(drive, play, snap, PlayType.Snap, new YardLine(TeamId.TeamOne, 25)).ToArray());
        Publish(game.Stamp(new RushAddedEvent(AmericanFootballGame.FirstQuarter, drive, play, snap), rush),
            game.Stamp(new TackleAddedEvent(AmericanFootballGame.FirstQuarter, drive, play, rush, TeamId.TeamTwo), tackle),
            game.Stamp(new YardLineSetEvent(new YardLine(TeamId.TeamOne, 29)), tackle));

        game.Plays.TryGetPlay(AmericanFootballGame.Fixture, play, out var played);
        game.Statistics.TryGetPlayStatistics(AmericanFootballGame.Fixture, play, out var statistics);
        // From team one's 25 to its 29 is 29 − 25 = 4 yards, short of the line to gain, so the
        // same team gets second down from the 29.
        Assert.Equal(4, Assert.Single(statistics.Rushes).Distance);
        Assert.Equal((PlayType.Snap, TeamId.TeamOne, DownNumber.Second), (played.NextPlayDefinition.PlayType, played.NextPlayDefinition.TeamId, played.NextPlayDefinition.DownNumber));
        Assert.Equal(new YardLine(TeamId.TeamOne, 29), played.NextPlayDefinition.LineOfScrimmage);
    }

    [Fact]
    public void Kickoff_ended_at_a_spot_gives_the_receiving_team_a_first_down_there()
    {
        Guid drive = Guid.NewGuid(), play = Guid.NewGuid(), kickoff = Guid.NewGuid(), end = Guid.NewGuid();
        // The kickoff play is built by hand rather than through SnapPlay: drive, play, kickoff
        // action, start, then an end of play that gives team two the ball at its own 30.
        Publish(game.Stamp(new DriveAddedEvent(null, TeamId.TeamOne), drive),
            game.Stamp(new PlayAddedEvent { DriveId = drive, PlayType = PlayType.Kickoff, TeamId = TeamId.TeamOne, LineOfScrimmage = new YardLine(TeamId.TeamOne, 35), Period = AmericanFootballGame.FirstQuarter }, play),
            game.Stamp(new KickoffAddedEvent(AmericanFootballGame.FirstQuarter, drive, play, Guid.Empty, 4), kickoff),
            game.Stamp(new PlayStartedEvent(), play),
            game.Stamp(new EndOfPlayAddedEvent(AmericanFootballGame.FirstQuarter, drive, play, kickoff, TeamId.TeamTwo), end),
            game.Stamp(new YardLineSetEvent(new YardLine(TeamId.TeamTwo, 30)), end));

        game.Plays.TryGetPlay(AmericanFootballGame.Fixture, play, out var played);
        // Possession passes to the team named by the end of play, and a new series starts at first
        // down.
        Assert.Equal((PlayType.Snap, TeamId.TeamTwo, DownNumber.First), (played.NextPlayDefinition.PlayType, played.NextPlayDefinition.TeamId, played.NextPlayDefinition.DownNumber));
        Assert.Equal(new YardLine(TeamId.TeamTwo, 30), played.NextPlayDefinition.LineOfScrimmage);
    }

    /// <summary>
    /// Each case is a 10-yard walk-off from its base spot: previous spot TeamOne 30 gives TeamOne
    /// 20, a spot at TeamTwo 30 gives TeamTwo 40, and a spot at team one's 25 gives TeamOne 20.
    /// </summary>
    [Theory]
    [InlineData(PenaltyEnforcementSpot.PreviousSpot, null, TeamId.TeamOne, 20)]
    [InlineData(PenaltyEnforcementSpot.OtherSpot, 30, TeamId.TeamTwo, 40)]
    [InlineData(PenaltyEnforcementSpot.OtherSpot, -1, TeamId.TeamOne, 20)]
    public void Offensive_holding_is_walked_off_from_its_enforcement_spot(PenaltyEnforcementSpot spot, int? spottedAtTeamTwoYards, TeamId expectedTeam, int expectedYards)
    {
        // Team one snaps from its own 30; a spot behind the line falls back to the line of scrimmage.
        var play = new Play(Guid.NewGuid()) { TeamId = TeamId.TeamOne, LineOfScrimmage = new YardLine(TeamId.TeamOne, 30), Period = AmericanFootballGame.FirstQuarter };
        var holding = new Penalty(Guid.NewGuid(), TeamId.TeamOne) { TeamId = TeamId.TeamOne, Decision = PenaltyDecision.Accepted, Reason = PenaltyReason.Holding };
        var penalties = new PenaltiesAction(Guid.NewGuid(), Guid.NewGuid(), play.Id, holding)
        {
            EnforcementSpot = spot,
            SpottedAt = spottedAtTeamTwoYards switch { null => null, -1 => new YardLine(TeamId.TeamOne, 25), var yards => new YardLine(TeamId.TeamTwo, yards.Value) }
        };
        var service = new PenaltyEnforcementService(new DefaultEnforcementSpotResolver(), new DefaultPenaltyEnforcementStrategy());

        // The penalties action is passed both as the play's only action and as the action being
        // enforced.
        var endSpot = service.GetPlayEndSpot(play, new GameAction[] { penalties }, penalties, null, new AltavanLeagueRuleset());

        Assert.Equal(new YardLine(expectedTeam, expectedYards), endSpot);
    }

    [Fact]
    public void Play_with_a_declined_penalty_keeps_its_actions_for_the_statistics()
    {
        var play = new Play(Guid.NewGuid()) { TeamId = TeamId.TeamOne, LineOfScrimmage = new YardLine(TeamId.TeamOne, 30) };
        var holding = new Penalty(Guid.NewGuid(), TeamId.TeamOne) { TeamId = TeamId.TeamTwo, Decision = PenaltyDecision.Declined, Reason = PenaltyReason.Holding };
        var actions = new GameAction[] { new RushAction(Guid.NewGuid(), Guid.NewGuid(), play.Id, TeamId.TeamOne), new PenaltiesAction(Guid.NewGuid(), Guid.NewGuid(), play.Id, holding) };

        // A declined penalty takes nothing away: the filter returns the rush and the penalty in
        // their original order.
        Assert.Equal(actions, StatsCountActionFilter.FilterGameActionsThatStatsCount(play, actions, new AltavanLeagueRuleset().Field));
    }

    [Fact]
    public void Periods_order_by_type_then_number_and_shootout_starts_at_the_league_period()
    {
        var second = new Period { Number = 2, Type = PeriodType.Regular };
        var overtime = new Period { Number = 1, Type = PeriodType.Overtime };
        var thirdOvertime = new Period { Number = 3, Type = PeriodType.Overtime };

        // Any overtime ranks above any regular period whatever their numbers, so the type is
        // compared before the number.
        Assert.True(PeriodFilter.GreaterThan(second).Match(overtime));
        Assert.False(PeriodFilter.GreaterThan(overtime).Match(second));
        Assert.True(PeriodFilter.LessOrEqualThan(new Period { Number = 2, Type = PeriodType.Regular }).Match(second));
        Assert.True(second.EndsHalf());
        Assert.False(overtime.IsShootoutOvertime(new AltavanLeagueRuleset().Overtime.ShootoutPeriod));
        // Under this ruleset overtime period 3 is a shootout and overtime 1 isn't; with no
        // shootout period given, no period is one.
        Assert.True(thirdOvertime.IsShootoutOvertime(new AltavanLeagueRuleset().Overtime.ShootoutPeriod));
        Assert.False(thirdOvertime.IsShootoutOvertime(null));
    }

    [Fact]
    public void Made_field_goal_without_a_kicker_is_flagged_for_its_scoring_player_and_a_miss_is_not()
    {
        // Built with null here; the flags depend on the action alone.
        var flagger = new MissingPlayerFlagger(null);
        var made = new FieldGoalAction(Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid(), TeamId.TeamOne) { Result = FieldGoalResult.Made };
        var missed = new FieldGoalAction(Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid(), TeamId.TeamOne) { Result = FieldGoalResult.Missed };

        // A made kick with no player assigned gets exactly one flag, naming the scoring player;
        // the missed kick gets none.
        Assert.Single(flagger.UpdateGameActionFlags(made, null));
        Assert.Equal("The scoring player is missing.", Assert.Single(made.Flags));
        Assert.Empty(flagger.UpdateGameActionFlags(missed, null));
    }

    [Fact]
    public void Two_point_pass_is_good_only_once_and_only_when_a_touchdown_follows()
    {
        var play = new Play(Guid.NewGuid()) { TeamId = TeamId.TeamOne, PlayType = PlayType.Try };
        PassAction CompletedPass() => new(Guid.NewGuid(), Guid.NewGuid(), play.Id, TeamId.TeamOne) { Result = PassResult.Complete };
        var calculator = new PatStatisticsCalculator();

        // Both are tries that start with a completed pass; the one followed by a touchdown is Good
        // and the one ended by a tackle is Failed, each giving a single entry.
        var scored = calculator.Calculate(play, new GameAction[] { CompletedPass(), new TouchdownAction(Guid.NewGuid(), Guid.NewGuid(), play.Id, TeamId.TeamOne) });
        var stopped = calculator.Calculate(play, new GameAction[] { CompletedPass(), new TackleAction(Guid.NewGuid(), Guid.NewGuid(), play.Id, TeamId.TeamTwo) });

        Assert.Equal((PatType.Pass, PatResult.Good), (Assert.Single(scored).PatType, scored[0].PatResult));
        Assert.Equal((PatType.Pass, PatResult.Failed), (Assert.Single(stopped).PatType, stopped[0].PatResult));
    }

    [Fact]
    public void Punt_at_the_end_of_a_half_without_an_end_time_gives_the_next_drive_by_punt()
    {
        var secondQuarter = new Period { Number = 2, Type = PeriodType.Regular };
        // A second-quarter snap in which team one punts.
        var punt = new PlayStatistics(Guid.NewGuid(), Guid.NewGuid(), TeamId.TeamOne, secondQuarter)
        {
            PlayType = PlayType.Snap,
            Punts = new[] { new PuntStatistics(TeamId.TeamOne, new PlayerOrTeam(7), Guid.NewGuid()) }
        };

        // With no end time set, the punt is how the next drive was obtained.
        Assert.Equal(DriveObtained.Punt, DriveObtainedReasonHandler.GetDriveObtainedReason(punt));
        // With the clock at zero at the end of the second quarter, the next drive is obtained by
        // kickoff instead.
        punt.EndTime = TimeSpan.Zero;
        Assert.Equal(DriveObtained.Kickoff, DriveObtainedReasonHandler.GetDriveObtainedReason(punt));
    }
}
