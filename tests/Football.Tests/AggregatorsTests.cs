/*
 * Replays small sets of football events through the action log, the score calculator and ball
 * movement, and checks what they derive. Replay stamps each event with the fixture id, attaches
 * the action log and the score calculator to one subscriber and bootstraps it. Each test builds
 * its own replay, so no state carries between them. The cases cover goal credit, penalty outcomes,
 * VAR overturns, card and free kick order, and possession ends after a phase end is edited.
 */
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Football.Aggregators.ActionLog;
using QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions;
using QuadeTra.LiveStats.Football.Aggregators.ActivePeriod;
using QuadeTra.LiveStats.Football.Aggregators.PitchState;
using QuadeTra.LiveStats.Football.Aggregators.PlayByPlay;
using QuadeTra.LiveStats.Football.Aggregators.ScoreStats;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.BallHandling;
using QuadeTra.LiveStats.Football.Domain.Events.Cards;
using QuadeTra.LiveStats.Football.Domain.Events.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.Events.Goals;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Domain.Events.VideoReviews;
using QuadeTra.LiveStats.Football.Shared.Statistics;
using Xunit;
using Event = QuadeTra.LiveStats.DataContracts.Events.Event;

namespace Football.Tests;

/// <summary>
/// Football events (131) replayed through the aggregators (107) as the program wires them.
/// </summary>
public class AggregatorsTests
{
    private const string Fixture = "F1";

    /// <summary>
    /// Every event placed with At is in regular phase 1 at the given minute.
    /// </summary>
    private static GameTime At(int minute) => new(new Phase(1, PhaseType.Regular), TimeSpan.FromMinutes(minute));

    /// <summary>
    /// Both aggregators are built before Bootstrap so each receives the replayed events.
    /// </summary>
    private static (ActionLogAggregator Log, ScoreCalculator Score) Replay(params Event[] events)
    {
        foreach (var e in events)
        {
            e.FixtureId = Fixture;
        }

        var subscriber = new InMemoryEventStreamSubscriber(events);
        var log = new ActionLogAggregator(subscriber);
        var score = new ScoreCalculator(new PlayByPlayCalculator(log), new PhaseAggregator(subscriber));
        subscriber.Bootstrap(Fixture);
        return (log, score);
    }

    [Fact]
    public void Goal_events_build_the_log_entry_and_the_point_goes_to_the_opponent_of_goal_for_team()
    {
        // GoalForTeam is TeamOne and the scorer is TeamTwo's player 9, so the goal is not an own
        // goal and the score reads 0 to 1, crediting team two.
        var (log, score) = Replay(
            new GoalAddedEvent { GameActionId = 1, GameTime = At(12), GoalForTeam = TeamId.TeamOne },
            new GoalAllocatedToPlayerEvent { GameActionId = 1, ScorerTeamId = TeamId.TeamTwo, ScorerPlayerId = 9 });

        var goal = Assert.IsType<Goal>(Assert.Single(log.EnumerateActions(Fixture)));
        Assert.Equal((9, TimeSpan.FromMinutes(12), false), (goal.Scorer.PlayerId, goal.Time, goal.IsOwnGoal()));
        Assert.Equal(new Stats(0, 1), score.GetInGameScore(Fixture));
    }

    /// <summary>
    /// Goal gives team one 1; ShotOn and ShotOff give 0.
    /// </summary>
    [Theory]
    [InlineData(PenaltyOutcome.Goal, 1)]
    [InlineData(PenaltyOutcome.ShotOn, 0)]
    [InlineData(PenaltyOutcome.ShotOff, 0)]
    public void Only_a_penalty_that_results_in_a_goal_scores_for_the_awarded_team(PenaltyOutcome outcome, int teamOneGoals)
    {
        var (_, score) = Replay(
            new PenaltyAddedEvent { GameActionId = 1, GameTime = At(30), TeamId = TeamId.TeamOne },
            new PenaltyOutcomeAssignedEvent { GameActionId = 1, Outcome = outcome, TakenGameTime = At(31) });

        Assert.Equal(teamOneGoals, score.GetInGameScore(Fixture).TeamOneStats);
    }

    [Fact]
    public void A_goal_overturned_by_video_review_leaves_the_play_by_play_and_the_score()
    {
        // VAR action 2 reviews goal 1 and overturns it. A goal for TeamTwo would have counted for
        // team one, so team one stays at 0.
        var (log, score) = Replay(
            new GoalAddedEvent { GameActionId = 1, GameTime = At(40), GoalForTeam = TeamId.TeamTwo },
            new VarAddedEvent { GameActionId = 2, GameTime = At(41) },
            new VarAssignedEvent2 { GameActionId = 2, ActionUnderReviewId = 1 },
            new VarOutcomeAssignedEvent2 { GameActionId = 2, Outcome = VarOutcome.ActionOverturned });

        Assert.True(log.GetAction<Goal>(Fixture, 1).IsOverturned);
        Assert.Equal(0, score.GetInGameScore(Fixture).TeamOneStats);
    }

    [Fact]
    public void A_card_that_caused_a_free_kick_goes_before_it_and_deleting_the_card_unlinks_it()
    {
        // The card and the free kick it caused share minute 50; the card, id 2, is listed before
        // the free kick, id 1.
        var (log, _) = Replay(
            new FreeKickAddedEvent { GameActionId = 1, GameTime = At(50), TeamId = TeamId.TeamOne },
            new CardCausedActionEvent { GameActionId = 2, GameTime = At(50), TeamId = TeamId.TeamTwo, CardType = CardType.Yellow, EffectActionId = 1 });

        var freeKick = log.GetAction<FreeKick>(Fixture, 1);
        Assert.Equal(new[] { 2, 1 }, log.EnumerateActions(Fixture).Select(a => a.Id));
        Assert.True(freeKick.CausedByCard());

        // A fresh replay that adds the card's deletion leaves the free kick with no cause.
        var (afterDelete, _) = Replay(
            new FreeKickAddedEvent { GameActionId = 1, GameTime = At(50), TeamId = TeamId.TeamOne },
            new CardCausedActionEvent { GameActionId = 2, GameTime = At(50), TeamId = TeamId.TeamTwo, CardType = CardType.Yellow, EffectActionId = 1 },
            new GameActionDeletedEvent { GameActionId = 2 });
        Assert.Null(afterDelete.GetAction<FreeKick>(Fixture, 1).CausedByAction);
    }

    [Fact]
    public void Editing_the_second_half_end_moves_the_end_of_its_own_last_possession()
    {
        // The second half is phase 2, with its own ball movement and phase end.
        var second = new Phase(2, PhaseType.Regular);
        // The edit event carries only the time 93, with no phase.
        Event[] events =
        [
            new BallMovedEvent { GameTime = At(10), Location = new Location(), TeamInPossession = TeamId.TeamOne },
            new PhaseEndedEvent { GameTime = At(45) },
            new BallMovedEvent { GameTime = new(second, TimeSpan.FromMinutes(50)), Location = new Location(), TeamInPossession = TeamId.TeamTwo },
            new PhaseEndedEvent { GameTime = new(second, TimeSpan.FromMinutes(90)) },
            new PhaseEndEditedEvent { GameTime = TimeSpan.FromMinutes(93) }
        ];
        foreach (var e in events)
        {
            e.FixtureId = Fixture;
        }

        var subscriber = new InMemoryEventStreamSubscriber(events);
        var balls = new BallMovementAggregator(subscriber);
        subscriber.Bootstrap(Fixture);

        // The first possession ends at the first half's end, 45, and the second at the edited 93,
        // not the original 90.
        Assert.Equal([45.0, 93.0], balls.GetAllBallPossessions(Fixture).Select(p => p.EndsAtGameTime.Time.TotalMinutes));
    }
}
