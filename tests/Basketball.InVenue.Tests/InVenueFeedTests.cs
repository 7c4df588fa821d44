using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts;
using Xunit;
using ActionType = QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts.ActionType;

namespace Basketball.InVenue.Tests;

public class InVenueFeedTests
{
    private static readonly PeriodInfoDto Period1 = new(1, TimeSpan.FromMinutes(10), false);

    [Fact]
    public void A_made_three_reaches_the_venue_as_an_action_with_the_shooter_and_the_running_score()
    {
        using var feed = new Feed();
        feed.Publish(new TeamPlayersUpdatedEventDtoV2(Feed.FixtureId, TeamIdDto.Team1,
            [new PlayerInfoDtoV2 { Id = Id.WithLiveStats(70), Pno = 7, IsActive = true }]));
        feed.Connect("ac, st");

        feed.Publish(new FieldGoalRegisteredEventDto
        {
            GameActionId = 1, GameTime = Feed.At(1, 9), TeamId = TeamIdDto.Team1, Succeeded = true,
            Location = new CourtLocationInfoDto { Points = ScoringPointsDto.Three }
        });
        feed.Publish(new FieldGoalAllocatedToPlayerEventDto { GameActionId = 1, PlayerId = 70 });

        feed.Next<StatusMessage>(s => s.Scores[0].Score == 3);
        var (shot, json) = feed.Next<ActionMessage>(a => a.ActionType == ActionType.ThreePoints && a.Pno == 7);
        Assert.Contains("\"type\":\"action\"", json);
        Assert.Contains("\"actionType\":\"3pt\"", json);
        Assert.True(shot.Success);
        Assert.Equal((1, 3, 0), (shot.TeamNumber, shot.Score1, shot.Score2));
    }

    [Fact]
    public void Team_fouls_reach_the_status_and_a_class_A_technical_is_sent_as_a_technical()
    {
        using var feed = new Feed();
        feed.Connect("ac, st");
        feed.Publish(new PeriodSetupEventDto { Period = Period1, ActionId = null });

        feed.Publish(Foul(1, TeamIdDto.Team1, ActionSubtypeDto.Personal));
        feed.Publish(Foul(2, TeamIdDto.Team1, ActionSubtypeDto.Personal));
        feed.Publish(Foul(3, TeamIdDto.Team2, ActionSubtypeDto.ClassATechnical));

        var technical = feed.Next<ActionMessage>(a => a.ActionType == ActionType.Foul && a.TeamNumber == 2).Message;
        Assert.Equal(ActionSubType.Technical, technical.SubType);
        Assert.Contains(ActionQualifier.ClassA, technical.Qualifiers);
        feed.Next<StatusMessage>(s => s.Scores[0].TeamFouls == 2);
    }

    [Fact]
    public void The_period_runs_from_pending_to_started_and_a_deleted_start_makes_it_pending_again()
    {
        using var feed = new Feed();
        feed.Connect("ac, st");

        feed.Publish(new PeriodSetupEventDto { Period = Period1, ActionId = null });
        feed.Next<StatusMessage>(s => s.PeriodStatus == PeriodStatus.Pending && s.Period.Current == 1);
        feed.Publish(new PeriodStartedEventDto { Period = Period1, ActionId = 10 });
        feed.Next<StatusMessage>(s => s.PeriodStatus == PeriodStatus.Started && s.Status == MatchStatus.InProgress);
        var start = feed.Next<ActionMessage>(a => a.ActionType == ActionType.Period && a.SubType == ActionSubType.Start).Message;
        Assert.Equal(TimeSpan.FromMinutes(10), start.Clock);

        feed.Publish(new PeriodStartDeletedEventDto { Period = Period1, GameActionId = 10 });

        feed.Next<StatusMessage>(s => s.PeriodStatus == PeriodStatus.Pending);
        feed.Next<ActionMessage>(a => a.ActionNumber == start.ActionNumber && a.IsDeleted);
    }

    private static FoulRegisteredEventDto Foul(int id, TeamIdDto team, ActionSubtypeDto type) =>
        new() { GameActionId = id, GameTime = Feed.At(1, 9), TeamId = team, FoulType = type };
}
