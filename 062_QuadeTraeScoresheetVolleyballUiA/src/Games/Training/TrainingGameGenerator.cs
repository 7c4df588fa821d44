/*
 * Builds a fixed sequence of setup events for a training game: game details, the ruleset for the
 * chosen discipline, two teams with one coach each, their player lists, one referee, setup
 * confirmation, a first gameset start and an initial coin toss. Names are drawn at random from
 * InMemoryNamesRegistry, and person ids come from a static counter. Both the random source and the
 * counter are shared by all instances, so ids keep growing across calls. Every event is then
 * stamped with the fixture id and the current time.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.CoinToss;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Gameset;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameSetup;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.CoinToss;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Providers;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Extensions;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Ruleset;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Translators;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Synchronization.Time;
using TeamAdvantage = QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup.TeamAdvantage;
using Ruleset = QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset.Ruleset;
using VolleyballDiscipline = QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Ruleset.VolleyballDiscipline;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Training;

public class TrainingGameGenerator
{
    private static readonly Random _random = new Random();
    /// <summary>
    /// Holds the last id handed out by NextPersonId. It starts at 0, so the first person gets 1,
    /// and it is never reset within the process.
    /// </summary>
    private static int _lastPersonId;
    private readonly LeagueRulesetProvider _leagueRulesetProvider;

    public TrainingGameGenerator(LeagueRulesetProvider leagueRulesetProvider)
    {
        _leagueRulesetProvider = leagueRulesetProvider;
    }

    public VolleyballEvent[] GenerateTrainingGameEvents(string fixtureId, VolleyballDiscipline discipline)
    {
        // The ruleset supplies MaxActivePlayers for the player lists and is also published
        // unchanged in the ruleset event.
        var ruleset = _leagueRulesetProvider.LeagueRuleset.GetRuleset(discipline);
        // Built before the array so players take person ids first. On the first call team one gets
        // 1 to 7 and team two 8 to 16, then the coaches get 17 and 18 and the referee 19.
        var teamPlayersUpdatedEvent = GenerateTeamPlayersUpdatedEvent(ruleset);
        // Array order is the order in which the events are returned. The coin toss reads players
        // from the already built player event, so its captain ids match the listed captains.
        var events = new VolleyballEvent[]
        {
            GenerateGameDetailsUpdatedEvent(),
            GenerateRulesetUpdatedEvent(ruleset),
            GenerateTeamDetailsUpdatedEvent(),
            teamPlayersUpdatedEvent,
            GenerateOfficialsUpdatedEvent(),
            GenerateSetupConfirmedEvent(),
            GenerateGamesetInitializedEvent(),
            GenerateCoinTossAddedEvent(teamPlayersUpdatedEvent.TeamOnePlayers, teamPlayersUpdatedEvent.TeamTwoPlayers)
        };

        foreach (var @event in events)
        {
            // Metadata is stamped in a second pass so each event gets the same fixture id; the
            // time is read separately for each event, in array order.
            GenerateMetadata(@event, fixtureId);
        }

        return events;
    }

    private static void GenerateMetadata(VolleyballEvent @event, string fixtureId)
    {
        @event.FixtureId = fixtureId;
        @event.UtcEventTime = SynchronizedDateTime.GetUtcNow();
        @event.Metadata = new();
        // ??= keeps the aggregate type already set by the confirmation, gameset and coin toss
        // builders. Events where it is still unset get the game setup type.
        @event.AggregateTypeName ??= "QuadeTra.eScoresheet.Volleyball.Domain.GameSetup.GameSetup, QuadeTra.eScoresheet.Volleyball.Domain";
    }

    private static GameDetailsUpdatedEvent GenerateGameDetailsUpdatedEvent()
    {
        // Random.Next excludes its upper bound, so Number ranges from 1 to 127 and Attendance from
        // 1 to 9.
        var gameSetup = new GameDetails
        {
            Number = _random.Next(1, 128),
            CompetitionName = "Training game competition",
            ScheduledOn = SynchronizedDateTime.GetUtcNow(),
            PhaseName = "Training phase",
            Venue = "Training game venue",
            City = "Vilnius",
            Attendance = _random.Next(1, 10),
            Court = "Court 5",
            CountryCode = "LTU",
            IsConferenceGame = false,
            IsNeutralVenue = true,
        };

        return new GameDetailsUpdatedEvent(gameSetup);
    }

    private RulesetUpdatedEvent GenerateRulesetUpdatedEvent(Ruleset ruleset)
    {
        return new RulesetUpdatedEvent(ruleset);
    }

    /// <summary>
    /// Team ids are fixed at 1 and 2, while each coach takes the next person id. Calling this twice
    /// therefore gives new coach ids but the same team ids.
    /// </summary>
    private static TeamDetailsUpdatedEventV2 GenerateTeamDetailsUpdatedEvent()
    {
        var teamOneDetails = new TeamDetails
        {
            Id = Id.WithLiveStats(1),
            Name = "Spiked Punch",
            ShortName = "Punch",
            ShortCode = "SP",
            LongCode = "SP",
            CountryCode = "LTU",
            Color = "#0146AE",
            TeamAdvantage = Domain.Shared.GameSetup.TeamAdvantage.Home,
            Staff =
            [
                new Staff
                {
                    Id = NextPersonId(),
                    FirstName = GenerateFirstname(),
                    LastName = GenerateLastname(),
                    StaffType = StaffType.Coach,
                    TeamId = Domain.Shared.TeamId.TeamOne,
                    NationalityCode = "LTU"

                }
            ]
        };

        var teamTwoDetails = new TeamDetails
        {
            Id = Id.WithLiveStats(2),
            Name = "Blockbusters",
            ShortName = "Blockbusters",
            ShortCode = "BB",
            LongCode = "BB",
            CountryCode = "LAT",
            Color = "#CD1141",
            TeamAdvantage = Domain.Shared.GameSetup.TeamAdvantage.Away,
            Staff =
            [
                new Staff
                {
                    Id = NextPersonId(),
                    FirstName = GenerateFirstname(),
                    LastName = GenerateLastname(),
                    StaffType = StaffType.Coach,
                    TeamId = Domain.Shared.TeamId.TeamTwo,
                    NationalityCode = "LAT"

                }
            ]
        };

        return new TeamDetailsUpdatedEventV2(teamOneDetails, teamTwoDetails);
    }

    private static TeamPlayersUpdatedEventV2 GenerateTeamPlayersUpdatedEvent(Ruleset ruleset)
    {
        var teamOne = new List<Player>
        {
            GeneratePlayer(TeamId.TeamOne, 1, PlayingPosition.Setter),
            GeneratePlayer(TeamId.TeamOne, 5, PlayingPosition.Setter),
            GeneratePlayer(TeamId.TeamOne, 7, PlayingPosition.Setter),
            GeneratePlayer(TeamId.TeamOne, 8, PlayingPosition.Setter),
            GeneratePlayer(TeamId.TeamOne, 11, PlayingPosition.Setter),
            GeneratePlayer(TeamId.TeamOne, 25, PlayingPosition.Setter),
            GeneratePlayer(TeamId.TeamOne, 27, PlayingPosition.Setter),
        };

        var teamTwo = new List<Player>
        {
            GeneratePlayer(TeamId.TeamTwo, 2, PlayingPosition.Setter),
            GeneratePlayer(TeamId.TeamTwo, 5, PlayingPosition.Setter),
            GeneratePlayer(TeamId.TeamTwo, 6, PlayingPosition.Setter),
            GeneratePlayer(TeamId.TeamTwo, 7, PlayingPosition.Setter),
            GeneratePlayer(TeamId.TeamTwo, 10, PlayingPosition.Setter),
            GeneratePlayer(TeamId.TeamTwo, 13, PlayingPosition.Setter),
            GeneratePlayer(TeamId.TeamTwo, 26, PlayingPosition.Setter),
            GeneratePlayer(TeamId.TeamTwo, 27, PlayingPosition.Setter),
            GeneratePlayer(TeamId.TeamTwo, 28, PlayingPosition.Setter),
        };

        // Every player is created active, and those beyond MaxActivePlayers in list order are then
        // deactivated. With a limit of 6, team one keeps 6 of 7 active and team two 6 of 9. A
        // limit at or above the list size deactivates nobody.
        teamOne.Skip(ruleset.Player.MaxActivePlayers).ForEach(x => x.Active = false);
        teamTwo.Skip(ruleset.Player.MaxActivePlayers).ForEach(x => x.Active = false);

        // The first player in each list is captain. GenerateCoinTossAddedEvent finds captains with
        // First, which would throw if none were set.
        teamOne[0].Captain = true;
        teamTwo[0].Captain = true;

        return new TeamPlayersUpdatedEventV2(teamOne.ToArray(), teamTwo.ToArray());
    }

    private static Player GeneratePlayer(TeamId teamId, int uniformNumber, PlayingPosition position)
    {
        // One id supplies both Id and Pno, so Pno equals the LiveStatsId carried by that id.
        var possiblePlayerIdType = NextPersonId();

        return new()
        {
            Id = possiblePlayerIdType,
            TeamId = teamId.Translate<Domain.Shared.TeamId>(),
            FirstName = GenerateFirstname(),
            LastName = GenerateLastname(),
            Pno = (int)possiblePlayerIdType.LiveStatsId,
            UniformNumber = uniformNumber,
            Active = true,
            PlayingPosition = position,
        };
    }

    private static OfficialsUpdatedEventV2 GenerateOfficialsUpdatedEvent()
    {
        // Only one official, the first referee, is created and marked as selected.
        var possiblePlayerIdType = NextPersonId();

        var officials = new List<Official>
        {
            new()
            {
                Id = possiblePlayerIdType,
                FirstName = GenerateFirstname(),
                LastName = GenerateLastname(),
                OfficialType = OfficialType.FirstReferee,
                IsSelected = true,
                NationalityCode = "LTU"
            }
        };

        return new OfficialsUpdatedEventV2(officials);
    }

    private static SetupConfirmedEvent GenerateSetupConfirmedEvent()
    {
        // Each of these three builders sets a new random AggregateId and its own aggregate type
        // name. GenerateMetadata then leaves both in place.
        var setupConfirmedEvent = new SetupConfirmedEvent();
        setupConfirmedEvent.AggregateId = Guid.NewGuid();
        setupConfirmedEvent.AggregateTypeName = "QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Match.Match, QuadeTra.eScoresheet.Volleyball.Domain";
        return setupConfirmedEvent;
    }

    private static GamesetInitializedEvent GenerateGamesetInitializedEvent()
    {
        var gamesetInitializedEvent = new GamesetInitializedEvent(1, false);
        gamesetInitializedEvent.AggregateId = Guid.NewGuid();
        gamesetInitializedEvent.AggregateTypeName = "QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Gamesets.Gameset, QuadeTra.eScoresheet.Volleyball.Domain";
        return gamesetInitializedEvent;
    }

    private static CoinTossAddedEvent GenerateCoinTossAddedEvent(Player[] teamOnePlayers, Player[] teamTwoPlayers)
    {
        // Captains are passed on by LiveStatsId, team one first, then team two.
        var teamOneCaptain = teamOnePlayers.First(x => x.Captain).Id;
        var teamTwoCaptain = teamTwoPlayers.First(x => x.Captain).Id;

        var coinTossAddedEvent = new CoinTossAddedEvent(
            CoinTossType.Initial,
            1,
            teamOneCaptain.LiveStatsId,
            teamTwoCaptain.LiveStatsId);
        coinTossAddedEvent.AggregateId = Guid.NewGuid();
        coinTossAddedEvent.AggregateTypeName = "QuadeTra.eScoresheet.Volleyball.Domain.GameActions.CoinToss.CoinToss, QuadeTra.eScoresheet.Volleyball.Domain";
        return coinTossAddedEvent;
    }

    /// <summary>
    /// Pre-increment returns the new counter value. Each call continues where the last one stopped,
    /// so a second full game starts at 20.
    /// </summary>
    private static Id NextPersonId() => Id.WithLiveStats(++_lastPersonId);
    /// <summary>
    /// Random.Next(Length) returns 0 to Length minus 1, which is a valid index for the non-empty
    /// arrays.
    /// </summary>
    private static string GenerateFirstname() => InMemoryNamesRegistry.FirstNames[_random.Next(InMemoryNamesRegistry.FirstNames.Length)];
    private static string GenerateLastname() => InMemoryNamesRegistry.LastNames[_random.Next(InMemoryNamesRegistry.LastNames.Length)];
}
