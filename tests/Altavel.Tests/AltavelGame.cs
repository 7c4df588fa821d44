using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.DataContracts.Events;

namespace Altavel.Tests;

/// <summary>One fixture's event stream, numbered as the event store numbers it.</summary>
internal sealed class AltavelGame
{
    public const string FixtureId = "altavel-fixture";
    private int _sequenceNo;

    public InMemoryEventStreamSubscriber Stream { get; } = new();

    public void Publish(EventDto @event)
    {
        @event.FixtureId = FixtureId;
        @event.SequenceNo = ++_sequenceNo;
        Stream.PublishEvent(@event);
    }

    public static GameRulesInfoDto Rules() => new()
    {
        NumberOfPeriods = 4, PeriodLength = TimeSpan.FromMinutes(10), OverTimePeriodLength = TimeSpan.FromMinutes(5),
        NumberOfAllowedPersonalFouls = 5, NumberOfTeamFoulsBeforeBonus = 4,
        AvailableTimeoutTypes = [ActionSubtypeDto.Full, ActionSubtypeDto.Short]
    };

    /// <summary>A moment on the countdown clock of a regular period.</summary>
    public static GameActionTimeInfoDto At(int period, int minutesLeft, int secondsLeft = 0) => new()
    {
        Period = new PeriodInfoDto { Number = period, Length = TimeSpan.FromMinutes(10) },
        GameTime = new TimeSpan(0, minutesLeft, secondsLeft),
        ActualTimeUtc = DateTime.UtcNow
    };

    /// <summary>Rules, two rosters of five (ids 1-5 and 11-15), the starting fives and period 1 set up and under way.</summary>
    public void SetUp()
    {
        Publish(new GameRulesUpdatedEventDto { GameRules = Rules() });
        foreach (var (team, first) in new[] { (TeamIdDto.Team1, 1), (TeamIdDto.Team2, 11) })
        {
            Publish(new TeamPlayersUpdatedEventDto
            {
                TeamId = team,
                Players = Enumerable.Range(first, 6).Select(id => new PlayerInfoDto
                {
                    PlayerId = id, ShirtNumber = id.ToString(), Name = "N" + id, Surname = "S" + id, IsActive = true
                }).ToArray()
            });
        }

        Publish(new StartingFiveUpdatedEventDto { Team1StartingFive = [1, 2, 3, 4, 5], Team2StartingFive = [11, 12, 13, 14, 15] });
        Publish(new PeriodSetupEventDto { Period = At(1, 10).Period });
        Publish(new PeriodStartedEventDto { Period = At(1, 10).Period });
    }
}
