/*
 * Builds a fictional training football fixture: a LocalGame summary and the six setup events that
 * seed it. GenerateGameEvents creates the player roster first so that the formation event is built
 * from the same eleven starters, then stamps every event with the fixture ID, the current UTC time
 * and empty metadata. Configuration flags passed to the constructor choose optional fields, the
 * extra-time length and the substitution limit. Names, nationalities, match numbers and shirt
 * numbers come from one shared Random and two lazily built registries. A static counter hands out
 * person IDs to officials, staff and players across all instances, so IDs keep rising from game to
 * game within the process.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Football.Configuration.FixtureConfiguration;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Setup;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Formations;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Utils.Extensions;
using Country = QuadeTra.LiveStats.Countries.Country;
using CountryRegistry = QuadeTra.LiveStats.Countries.CountryRegistry;
using Event = QuadeTra.LiveStats.Football.Domain.Events.Event;
using Person = QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.Person;
using Phase = QuadeTra.LiveStats.Football.Domain.Events.Phases.Phase;
using Player = QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.Player;
using TeamFormation = QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.TeamFormation;
using Thread = System.Threading.Thread;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Training
{
    public class TrainingGameEventsGenerator
    {
        /// <summary>
        /// One Random shared by every instance and every helper below, so the sequence of generated
        /// values depends on the order of calls.
        /// </summary>
        private static readonly Random _random = new Random();
        /// <summary>
        /// Country and name registries are built on first use and then reused for the rest of the
        /// process.
        /// </summary>
        private static readonly Lazy<CountryRegistry> _countryRegistry = new Lazy<CountryRegistry>(() => new CountryRegistry());
        private static readonly Lazy<NamesRegistry> _namesRegistry = new Lazy<NamesRegistry>(() => new NamesRegistry());
        /// <summary>
        /// Last person ID handed out; NextPersonId increments it before returning, so the first ID
        /// is 1.
        /// </summary>
        private static int _lastPersonId;
        private readonly FixtureConfiguration _fixtureConfiguration;

        public TrainingGameEventsGenerator(FixtureConfiguration fixtureConfiguration)
        {
            _fixtureConfiguration = fixtureConfiguration;
        }

        /// <summary>
        /// Builds the full game-details and team-details events but copies only their fixed values
        /// (scheduled date, competition name, team names) into the summary. The random match
        /// numbers and staff it also produces are discarded, though they still use up person IDs
        /// from the shared counter.
        /// </summary>
        public LocalGame GenerateLocalGame(string fixtureId, DateTimeOffset scheduledOn)
        {
            GameDetailsUpdatedEvent gameDetailsUpdatedEvent = GenerateGameDetailsEvent(scheduledOn);
            TeamDetailsUpdatedEvent teamDetailsUpdated = GenerateTeamDetailsUpdated();
            return new LocalGame
            {
                FixtureId = fixtureId,
                ScheduledDate = gameDetailsUpdatedEvent.GameDetails.ScheduledOn,
                CompetitionName = gameDetailsUpdatedEvent.GameDetails.CompetitionName,
                TeamOneName = teamDetailsUpdated.TeamOne.Name,
                TeamTwoName = teamDetailsUpdated.TeamTwo.Name,
                GameKind = LiveStats.Models.GameKind.Manual,
                StreamKey = fixtureId,
                LastUpdatedAtUtc = DateTime.UtcNow
            };
        }

        /// <summary>
        /// The roster is built before the array so the formation event can receive each team's
        /// starters. Events come out in this order: game details, officials, rules, team details,
        /// players, formations. The team details here come from a fresh call, so their staff differ
        /// from any produced by GenerateLocalGame.
        /// </summary>
        public Event[] GenerateGameEvents(string fixtureId, DateTimeOffset scheduledOn)
        {
            PlayersUpdatedEvent playersUpdated = PlayersUpdated();
            Event[] events = {
                GenerateGameDetailsEvent(scheduledOn),
                GenerateOfficialsEvent(),
                GenerateRulesEvent(),
                GenerateTeamDetailsUpdated(),
                playersUpdated,
                TeamFormationUpdated(playersUpdated.TeamOnePlayers.Where(p => p.IsStarter).ToArray(), playersUpdated.TeamTwoPlayers.Where(p => p.IsStarter).ToArray())
            };

            // Each event is stamped after construction, so all six share the fixture ID. Their
            // event times are taken one after another and can differ slightly.
            foreach (Event @event in events)
                GenerateMetadata(@event, fixtureId);

            return events;
        }

        /// <summary>
        /// Overwrites any metadata an event already carries with a new, empty EventMetadata.
        /// </summary>
        private static void GenerateMetadata(Event @event, string fixtureId)
        {
            @event.FixtureId = fixtureId;
            @event.UtcEventTime = DateTime.UtcNow;
            @event.Metadata = new EventMetadata();
        }

        private GameDetailsUpdatedEvent GenerateGameDetailsEvent(DateTimeOffset scheduledOn)
        {
            // Match ID and number are each drawn from 1 to 255, because the upper bound of
            // Random.Next is exclusive. Every other detail is fixed except the temperature unit
            // and the schedule, which is split into UTC time plus the original offset.
            var gameDetails = new GameDetails
            {
                MatchId = _random.Next(1, 256),
                Number = _random.Next(1, 256),
                ExternalId = "External",
                CompetitionName = "My Competition",
                ScheduledOn = scheduledOn.UtcDateTime,
                TimeZoneOffsetFromUtc = scheduledOn.Offset,
                Country = "Country",
                City = "City",
                Venue = "Stadium",
                Pitch = "Pitch",
                Attendance = 5000,
                WeatherCondition = WeatherCondition.Snow,
                PitchCondition = PitchCondition.Frozen,
                Temperature = 13,
                TemperatureUnit = _fixtureConfiguration.DefaultTemperatureUnit
            };

            // Each optional flag is set to false only when its feature is enabled in the
            // configuration; otherwise the property is left as the initializer produced it.
            if (_fixtureConfiguration.IsConferenceGameEnabled)
                gameDetails.IsConferenceGame = false;

            if (_fixtureConfiguration.IsNeutralVenueEnabled)
                gameDetails.IsNeutralVenue = false;

            return new GameDetailsUpdatedEvent
            {
                GameDetails = gameDetails,
                IsValidated = true
            };
        }

        private OfficialsUpdatedEvent GenerateOfficialsEvent()
        {
            return new OfficialsUpdatedEvent
            {
                Officials = GenerateOfficials(),
                IsValidated = true
            };
        }

        private RulesUpdatedEvent GenerateRulesEvent()
        {
            // Example: with a configured extra-time value of 15 minutes, extra1Start is 105
            // minutes and extra2Start is 120 minutes.
            TimeSpan extratimeHalfLength = _fixtureConfiguration.ExtraTimeDefaultValueInMinutes.Minutes();
            TimeSpan extra1Start = 90.Minutes() + extratimeHalfLength;
            TimeSpan extra2Start = extra1Start + extratimeHalfLength;

            var rulesUpdatedEvent = new RulesUpdatedEvent();
            // Periods are laid out back to back on the game clock: two 45-minute regular halves
            // from 0 and 45, two extra-time halves from 90 and 90 plus one extra-time half, then a
            // zero-length shootout period after both extra halves. Unlimited substitutions are
            // expressed as int.MaxValue rather than a special flag.
            rulesUpdatedEvent.Rules = new Rules
            {
                NumberOfHalves = 2,
                HalfLength = 45.Minutes(),
                ExtraTimeHalfLength = extratimeHalfLength,
                CanGameGoToExtraTime = true,
                CanUsePenaltyShootOuts = true,
                NumberOfPlayersOnField = 11,
                NumberOfSubstitutions = _fixtureConfiguration.IsNumberOfSubstitutionUnlimited ? int.MaxValue : 3,
                HalfTimeBreakLength = 15.Minutes(),
                SinBinTime = 10.Minutes(),
                WarmUpTime = 30.Minutes(),
                EfficiencyFormula = string.Empty,
                AvailablePeriods = new[]
                {
                    new Domain.Events.Phases.Period(new Phase(1, PhaseType.Regular), 0.Minutes(), 45.Minutes()),
                    new Domain.Events.Phases.Period(new Phase(2, PhaseType.Regular), 45.Minutes(), 45.Minutes()),
                    new Domain.Events.Phases.Period(new Phase(1, PhaseType.ExtraTime), 90.Minutes(), extratimeHalfLength),
                    new Domain.Events.Phases.Period(new Phase(2, PhaseType.ExtraTime), extra1Start, extratimeHalfLength),
                    new Domain.Events.Phases.Period(new Phase(1, PhaseType.Shootout), extra2Start, 0.Minutes())
                },
                IsClockRunningDownwards = _fixtureConfiguration.IsReverseClockOptionEnabled,
                IsGoldenGoalEnabled = _fixtureConfiguration.IsGoldenGoalEnabled
            };
            rulesUpdatedEvent.IsValidated = true;

            return rulesUpdatedEvent;
        }

        /// <summary>
        /// Both teams get fixed identities and colours. Long team codes and team advantage depend
        /// on configuration, with home advantage given to team one and away advantage to team two.
        /// Each team's staff are generated afresh.
        /// </summary>
        private TeamDetailsUpdatedEvent GenerateTeamDetailsUpdated()
        {
            return new TeamDetailsUpdatedEvent()
            {
                TeamOne = new TeamDetails
                {
                    DwhTeamId = 1,
                    ExternalId = "1",
                    Name = "Home Team",
                    ShortName = "Home",
                    ShortTeamCode = "HT1",
                    LongTeamCode = _fixtureConfiguration.IsLongTeamCodeEnabled ? "LHT1" : null,
                    Staff = GenerateTeamStaff(),
                    PrimaryColor = "#ffd200",
                    SecondaryColor = "#c60000",
                    TeamAdvantage = _fixtureConfiguration.IsTeamAdvantageEnabled ? QuadeTra.LiveStats.Football.Domain.Events.TeamAdvantage.Home : QuadeTra.LiveStats.Football.Domain.Events.TeamAdvantage.None
                },
                TeamTwo = new TeamDetails
                {
                    DwhTeamId = 2,
                    ExternalId = "2",
                    Name = "Away Team",
                    ShortName = "Away",
                    ShortTeamCode = "AT1",
                    LongTeamCode = _fixtureConfiguration.IsLongTeamCodeEnabled ? "LAT1" : null,
                    Staff = GenerateTeamStaff(),
                    PrimaryColor = "#2196f3",
                    SecondaryColor = "#FFFFFF",
                    TeamAdvantage = _fixtureConfiguration.IsTeamAdvantageEnabled ? QuadeTra.LiveStats.Football.Domain.Events.TeamAdvantage.Away : QuadeTra.LiveStats.Football.Domain.Events.TeamAdvantage.None
                },
                IsValidated = true
            };
        }

        /// <summary>
        /// Each team gets 23 players: 11 starters numbered from 1 to 44, 6 substitutes numbered
        /// from 60 to 83, and 6 inactive players with no number. The two ranges do not overlap, so
        /// shirt numbers never repeat within a team.
        /// </summary>
        private static PlayersUpdatedEvent PlayersUpdated()
        {
            return new PlayersUpdatedEvent
            {
                TeamOnePlayers = GenerateStartingPlayers(GenerateRandomNumbers(1, 4, 11)).Concat(
                                     GenerateSubPlayers(GenerateRandomNumbers(60, 4, 6))).Concat(
                                     GenerateInactivePlayers()).ToArray(),
                TeamTwoPlayers = GenerateStartingPlayers(GenerateRandomNumbers(1, 4, 11)).Concat(
                                     GenerateSubPlayers(GenerateRandomNumbers(60, 4, 6))).Concat(
                                     GenerateInactivePlayers()).ToArray(),
                IsValidated = true
            };
        }

        /// <summary>
        /// Domain starters are converted to the hub model, placed into a 4-4-2 layout by
        /// FormationAssigner, and the resulting locations are converted back. The starter list of
        /// one keeper, four defenders, four midfielders and two strikers matches that shape.
        /// </summary>
        private static TeamFormationsUpdatedEvent TeamFormationUpdated(Player[] teamOneStarters, Player[] teamTwoStarters)
        {
            var formationAssigner = new FormationAssigner();

            return new TeamFormationsUpdatedEvent
            {
                TeamOneFormation = Translate(formationAssigner.AssignPlayers("4-4-2", teamOneStarters.Select(Translate))),
                TeamTwoFormation = Translate(formationAssigner.AssignPlayers("4-4-2", teamTwoStarters.Select(Translate))),
                IsValidated = true
            };
        }

        /// <summary>
        /// Produces one official per configured type, in the configured order; an empty type list
        /// yields no officials.
        /// </summary>
        private Official[] GenerateOfficials()
        {
            return Array.ConvertAll(_fixtureConfiguration.AvailableOfficialTypes, GenerateOfficial);
        }

        private static Staff[] GenerateTeamStaff()
        {
            return new[]
            {
                GenerateStaff(StaffType.Coach),
                GenerateStaff(StaffType.AssistantCoach)
            };
        }

        private static IEnumerable<Player> GenerateStartingPlayers(IReadOnlyList<int> randomNumbers)
        {
            // The array literal below reads indexes 0 through 10, so the list must hold at least
            // 11 numbers. The only caller passes exactly 11.
            Guard.ArgumentWithinRange(randomNumbers.Count, 10, 12, nameof(randomNumbers));
            return new[]
            {
                GeneratePlayer(randomNumbers[0], PlayingPosition.GoalKeeper, false, true, true),
                GeneratePlayer(randomNumbers[1], PlayingPosition.RightBack, true, true, true),
                GeneratePlayer(randomNumbers[2], PlayingPosition.CenterBack, false, true, true),
                GeneratePlayer(randomNumbers[3], PlayingPosition.CenterBack, false, true, true),
                GeneratePlayer(randomNumbers[4], PlayingPosition.LeftBack, false, true, true),
                GeneratePlayer(randomNumbers[5], PlayingPosition.RightMidfield, false, true, true),
                GeneratePlayer(randomNumbers[6], PlayingPosition.CenterMidfield, false, true, true),
                GeneratePlayer(randomNumbers[7], PlayingPosition.CenterMidfield, false, true, true),
                GeneratePlayer(randomNumbers[8], PlayingPosition.LeftMidfield, false, true, true),
                GeneratePlayer(randomNumbers[9], PlayingPosition.Striker, false, true, true),
                GeneratePlayer(randomNumbers[10], PlayingPosition.Striker, false, true, true)
            };
        }

        private static IEnumerable<Player> GenerateSubPlayers(IReadOnlyList<int> randomNumbers)
        {
            // Indexes 0 through 5 are read below, so at least six numbers are required; the caller
            // passes exactly six.
            Guard.ArgumentWithinRange(randomNumbers.Count, 5, 7, nameof(randomNumbers));
            return new[]
            {
                GeneratePlayer(randomNumbers[0], PlayingPosition.GoalKeeper, false, true, false),
                GeneratePlayer(randomNumbers[1], PlayingPosition.RightBack, false, true, false),
                GeneratePlayer(randomNumbers[2], PlayingPosition.CenterBack, false, true, false),
                GeneratePlayer(randomNumbers[3], PlayingPosition.CenterAttackingMidfield, false, true, false),
                GeneratePlayer(randomNumbers[4], PlayingPosition.Forward, false, true, false),
                GeneratePlayer(randomNumbers[5], PlayingPosition.RightWinger, false, true, false)
            };
        }

        private static IEnumerable<Player> GenerateInactivePlayers()
        {
            // Inactive players get a null number, which GeneratePlayer turns into an empty playing
            // number. They are neither active nor starters.
            return new[]
            {
                GeneratePlayer(null, PlayingPosition.GoalKeeper, false, false, false),
                GeneratePlayer(null, PlayingPosition.GoalKeeper, false, false, false),
                GeneratePlayer(null, PlayingPosition.GoalKeeper, false, false, false),
                GeneratePlayer(null, PlayingPosition.GoalKeeper, false, false, false),
                GeneratePlayer(null, PlayingPosition.CenterMidfield, false, false, false),
                GeneratePlayer(null, PlayingPosition.CenterDefensiveMidfield, false, false, false)
            };
        }

        private static string GenerateFirstname()
        {
            // Random.Next(Length) yields an index from 0 to Length - 1; with an empty list it
            // returns 0 and the indexing throws.
            var firstNames = _namesRegistry.Value.GetFirstNames();
            return firstNames[_random.Next(firstNames.Length)];
        }

        private static string GenerateLastname()
        {
            var lastNames = _namesRegistry.Value.GetLastNames();
            return lastNames[_random.Next(lastNames.Length)];
        }

        private static string GetRandomIocCode()
        {
            Country[] countries = _countryRegistry.Value.GetAllCountries();
            return countries[_random.Next(countries.Length)].IocCode;
        }

        private static int NextPersonId()
        {
            // Pre-increment updates the shared counter and returns the new value, so each call
            // within one thread gets the next integer.
            return ++_lastPersonId;
        }

        private static Official GenerateOfficial(OfficialType officialType)
        {
            return new Official
            {
                Id = NextPersonId(),
                Name = GenerateFirstname(),
                Surname = GenerateLastname(),
                InternationalName = GenerateFirstname(),
                InternationalSurname = GenerateLastname(),
                NickName = GenerateFirstname(),
                NationalityCodeIoc = GetRandomIocCode(),
                IsActive = true,
                Type = officialType
            };
        }

        private static Staff GenerateStaff(StaffType staffType)
        {
            return new Staff
            {
                Id = NextPersonId(),
                PersonId = null,
                Name = GenerateFirstname(),
                NickName = GenerateFirstname(),
                Surname = GenerateLastname(),
                InternationalName = GenerateFirstname(),
                InternationalSurname = GenerateLastname(),
                ExternalId = null,
                NationalityCodeIoc = GetRandomIocCode(),
                IsActive = true,
                Type = staffType
            };
        }

        private static Player GeneratePlayer(int? playingNumber, PlayingPosition position, bool isCaptain, bool isActive, bool isStarter)
        {
            int playerId = NextPersonId();
            return new Player
            {
                Id = playerId,
                PlayingNumber = playingNumber?.ToString() ?? string.Empty,
                PersonId = null,
                Name = GenerateFirstname(),
                Surname = GenerateLastname(),
                InternationalName = GenerateFirstname(),
                InternationalSurname = GenerateLastname(),
                NickName = GenerateFirstname(),
                NationalityCodeIoc = GetRandomIocCode(),
                ExternalId = null,
                Position = position,
                IsCaptain = isCaptain,
                IsActive = isActive,
                IsStarter = isStarter
            };
        }

        /// <summary>
        /// Splits the range into count adjacent buckets of width by and draws one value from each,
        /// so the results are distinct and ascending before the shuffle. Example: start 1, by 4,
        /// count 11 gives buckets 1–4, 5–8, up to 41–44. The shuffle then scatters them so the
        /// fixed position order in the callers receives random numbers.
        /// </summary>
        private static int[] GenerateRandomNumbers(int start, int by, int count)
        {
            var random = new int[count];

            for (int i = 0; i < count; i++)
            {
                int min = start + i * by;
                random[i] = _random.Next(min, min + by);
            }

            Shuffle(random);

            return random;
        }

        /// <summary>
        /// Fisher–Yates shuffle in place: walking n down from the last index, each slot swaps with
        /// a random index from 0 to n inclusive. Example: for three items, slot 2 swaps with one of
        /// 0–2, then slot 1 with 0 or 1.
        /// </summary>
        private static void Shuffle<T>(IList<T> list)
        {
            int n = list.Count;
            while (n > 1)
            {
                n--;
                int k = _random.Next(n + 1);
                T value = list[k];
                list[k] = list[n];
                list[n] = value;
            }
        }

        /// <summary>
        /// Copies the fields the formation assigner works with into the hub Player model. Name and
        /// nationality are not copied, and a null position stays null through the cast.
        /// </summary>
        private static Models.Player Translate(Player player)
        {
            return new Models.Player
            {
                ExternalId = player.ExternalId,
                Id = player.Id,
                IsStarter = player.IsStarter,
                IsCaptain = player.IsCaptain,
                IsActive = player.IsActive,
                PlayingNumber = player.PlayingNumber,
                Position = player.Position != null ? (PlayingPosition)player.Position.Value : (PlayingPosition?)null
            };
        }

        /// <summary>
        /// Rebuilds a domain TeamFormation with the same name, copying each player's ID, X and Y
        /// coordinates and position into new location objects.
        /// </summary>
        private static TeamFormation Translate(Models.Formations.TeamFormation formation)
        {
            return new TeamFormation(formation.Name, formation.PlayerLocations
                .Select(l => new PlayerFormationLocation(l.PlayerId, new Location(l.Location.X, l.Location.Y), l.Position))
                .ToArray());
        }
    }
}
