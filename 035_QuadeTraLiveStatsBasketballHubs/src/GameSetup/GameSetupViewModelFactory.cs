/*
 * Builds the view model that the game-setup screens edit, either from defaults alone or from a
 * stored pre-match fixture. Create assembles a blank model from the default game ruleset, the
 * default print settings and the languages flagged for reporting, then calls the Ensure methods
 * and applies the ruleset. CreateFromPreMatchApiFixture starts from Create's result and overwrites
 * general info, rules, officials, both teams' players, staff and statistics with converted fixture
 * data. The private helpers each map one stored model to its view-model form, and several enum
 * mappers throw on values they do not list. The only state shared across calls is the injected
 * services and the environment's league.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.GameRules;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.GeneralGameInfo;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.OfficialsInfo;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.OperatingMode;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.PrintSettings;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.TeamInfo;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.TimeOut;
using QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Synchronization.Time;
using QuadeTra.LiveStats.Utils.Extensions;
using GameState = QuadeTra.LiveStats.Hubs.Game.Models.GameState;
using Gender = QuadeTra.LiveStats.Basketball.Hubs.GameSetup.TeamInfo.Gender;
using IApplicationMetadata = QuadeTra.LiveStats.Configuration.Application.IApplicationMetadata;
using League = QuadeTra.LiveStats.Basketball.Configuration.League;
using Id = QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2.Id;
using ImageInfo = QuadeTra.LiveStats.Basketball.DataContracts.Printing.ImageInfo;
using TeamAdvantage = QuadeTra.LiveStats.Basketball.Hubs.GameSetup.TeamInfo.TeamAdvantage;

namespace QuadeTra.LiveStats.Basketball.Hubs.GameSetup;

public class GameSetupViewModelFactory
{
    /// <summary>
    /// Sport classes accepted by GetSportClass, in half steps from 1 to 5. A parsed value that is
    /// not exactly one of these becomes null, so 2.5 is kept and 2.25 is dropped.
    /// </summary>
    private static readonly float[] _validSportClasses = { 1, 1.5f, 2, 2.5f, 3, 3.5f, 4, 4.5f, 5 };
    private readonly IGameRulesetProvider _gameRulesetProvider;
    private readonly IApplicationMetadata _basketballApplicationMetadata;
    /// <summary>
    /// Its League is read in ConvertOfficials to decide which official types survive conversion.
    /// </summary>
    private readonly LiveStatsEnvironment<League> _environment;
    private readonly IPrintManager _printManager;

    public GameSetupViewModelFactory(IPrintManager printManager, IApplicationMetadata basketballApplicationMetadata, IGameRulesetProvider gameRulesetProvider, LiveStatsEnvironment<League> environment)
    {
        _printManager = printManager;
        _basketballApplicationMetadata = basketballApplicationMetadata;
        _gameRulesetProvider = gameRulesetProvider;
        _environment = environment;
    }

    /// <summary>
    /// Only languages with IsSupportedInReporting are passed to GetDefault, with null as the second
    /// argument. The match starts as NotStarted and is scheduled at the synchronized current UTC
    /// time.
    /// </summary>
    public GameSetupViewModel Create(string fixtureId)
    {
        var defaultGameSetupConfiguration = GameSetupConfigurations
            .GetDefault(
                _basketballApplicationMetadata.SupportedLanguages
                    .Where(s => s.IsSupportedInReporting)
                    .Select(configuration => configuration.LanguageId),
                null);
        // Court type, bench sides and shooting directions all come from this default ruleset's
        // configuration, not from a fixture-specific ruleset.
        var gameRuleset = _gameRulesetProvider.GetDefaultGameRuleset();
        var printSettings = _printManager.GetDefaultPrintSettings();
        var viewModel = new GameSetupViewModel
        {
            FixtureId = fixtureId,
            Config = defaultGameSetupConfiguration,
            MatchState = GameState.NotStarted
        };

        viewModel.GeneralInfo = new GeneralGameInfoViewModel
        {
            ScheduledOn = SynchronizedDateTime.GetUtcNow(),
            CourtType = gameRuleset.Game.Configuration.DefaultCourtType.ToEventCourtType()
        };

        viewModel.Team1Info = new GeneralTeamViewModel
        {
            Id = TeamIdDto.Team1,
            BenchLocation = gameRuleset.Game.Configuration.DefaultHomeTeamBenchLocation.ToEventLocation(),
            ShootingDirection = gameRuleset.Game.Configuration.DefaultHomeTeamShootingDirection.ToEventLocation()
        };
        // Team 2 takes the opposite of the home defaults, so the two teams start on opposite
        // benches and shoot toward opposite ends.
        viewModel.Team2Info = new GeneralTeamViewModel
        {
            Id = TeamIdDto.Team2,
            BenchLocation = gameRuleset.Game.Configuration.DefaultHomeTeamBenchLocation.ToEventLocation().Opposite(),
            ShootingDirection = gameRuleset.Game.Configuration.DefaultHomeTeamShootingDirection.ToEventLocation().Opposite()
        };

        viewModel.Rules = new GameRulesViewModel();
        // Header and footer images are copied into new ImageInfo instances, and a missing image
        // stays null.
        viewModel.PrintSettings = new PrintSettingsViewModel
        {
            NumberOfCopies = printSettings.DefaultPrintSettings.NumberOfCopies,
            DefaultBoxScoreType = printSettings.DefaultBoxScoreType,
            QuickPrintSettings = new QuickPrintSettingsViewModel
            {
                ReportType = printSettings.QuickPrintSettings.ReportType
            },
            ReportFooter = printSettings.ReportFooter != null
                ? new ImageInfo(printSettings.ReportFooter.Base64, printSettings.ReportFooter.Format)
                : null,
            ReportHeader = printSettings.ReportHeader != null
                ? new ImageInfo(printSettings.ReportHeader.Base64, printSettings.ReportHeader.Format)
                : null
        };
        viewModel.OperatingMode = new OperatingModeViewModel();
        viewModel.DisplayNamesFormat = NamesFormat.Local;

        // These calls work on the finished model's collections and rules, so they run only after
        // every sub-model above has been assigned.
        viewModel.EnsureOfficials(gameRuleset.Setup.ToHubOfficialCardinalities());
        viewModel.EnsureTeamMembers((int)TeamIdDto.Team1);
        viewModel.EnsureTeamMembers((int)TeamIdDto.Team2);
        viewModel.EnsurePlayers((int)TeamIdDto.Team1);
        viewModel.EnsurePlayers((int)TeamIdDto.Team2);
        viewModel.SetRules(gameRuleset);
        return viewModel;
    }

    /// <summary>
    /// Create's defaults stay in place wherever the fixture has nothing. Officials are replaced
    /// only when the fixture lists at least one, and each team is replaced only when the fixture
    /// contains it. IsSetupAutomatically marks the result as fixture-built.
    /// </summary>
    public GameSetupViewModel CreateFromPreMatchApiFixture(string fixtureId, LocalStorage.Models.V2.GameSetup prematchSetup)
    {
        var viewModel = Create(fixtureId);

        viewModel.IsSetupAutomatically = true;
        // GeneralInfo is replaced as a whole, so the ScheduledOn set by Create is discarded. If
        // the fixture has no Match, ScheduledOn ends up null.
        viewModel.GeneralInfo = ConvertToGeneralGameInfoViewModel(prematchSetup.MatchInformation);
        var gameRuleset = _gameRulesetProvider.GetDefaultGameRuleset();
        // SetRules is applied again before OverrideRules, so the fixture's setup is layered onto a
        // freshly applied default rule set.
        viewModel.SetRules(gameRuleset);
        OverrideRules(viewModel.Rules, prematchSetup.Setup);
        var isPregamePlayerAsCoachSelectionEnabled = gameRuleset.Setup.Configuration.IsPregamePlayerAsCoachSelectionEnabled;

        // A null or empty Officials array fails this test, because a null Length compares false.
        // The sequencing flag is read from the ruleset for fixtureId, while the rest of this
        // method uses the default ruleset.
        if (prematchSetup.Officials?.Length > 0)
        {
            viewModel.Officials = ConvertOfficials(prematchSetup.Officials, _gameRulesetProvider.GetGameRuleset(fixtureId).Setup.Configuration.AssignUmpire1AndUmpire2BySequence);
            // This runs after conversion so the cardinalities from the possibly overridden rules
            // apply to the converted officials.
            viewModel.EnsureOfficials(viewModel.Rules.OfficialCardinalities);
        }

        var team1 = prematchSetup.MatchInformation.TeamOne;
        if (team1 != null)
        {
            UpdateTeam(viewModel.Team1Info, team1.Details, TeamIdDto.Team1);
            // Players are sorted by shirt number and then surname before captain resolution and
            // player-as-coach matching, so first-match lookups follow this order.
            viewModel.Team1Players = team1.Players.Select(ConvertPlayer).OrderByShirtNumberAndSurname().ToArray();
            // A captain is taken from staff only when no converted player already carries the
            // captain flag.
            SetCaptain(viewModel.Team1Players, team1.Staff);
            viewModel.Team1Members = ConvertTeamMembers(team1.Staff);
            UpdateStatistics(viewModel.Team1Info, team1.CompetitionStatistics, team1.ConferenceStatistics);
            // When neutral-venue support is enabled, team 1 is marked Home. Otherwise it is
            // Unknown.
            viewModel.Team1Info.TeamAdvantage = gameRuleset.Setup.Configuration.IsNeutralVenueEnabled
                ? TeamAdvantage.Home
                : TeamAdvantage.Unknown;
            // The arrays from Create were replaced above, so the Ensure calls run again against
            // the new arrays.
            viewModel.EnsureTeamMembers((int)TeamIdDto.Team1);
            viewModel.EnsurePlayers((int)TeamIdDto.Team1);

            // Player-as-coach detection runs after EnsureTeamMembers, so it also sees any members
            // that call leaves in the array.
            if (isPregamePlayerAsCoachSelectionEnabled)
                HandlePlayerAsCoach(viewModel.Team1Players, viewModel.Team1Members);
        }

        // Same sequence as team 1, applied to team 2's slots.
        var team2 = prematchSetup.MatchInformation.TeamTwo;
        if (team2 != null)
        {
            UpdateTeam(viewModel.Team2Info, team2.Details, TeamIdDto.Team2);
            viewModel.Team2Players = team2.Players.Select(ConvertPlayer).OrderByShirtNumberAndSurname().ToArray();
            SetCaptain(viewModel.Team2Players, team2.Staff);
            viewModel.Team2Members = ConvertTeamMembers(team2.Staff);
            UpdateStatistics(viewModel.Team2Info, team2.CompetitionStatistics, team2.ConferenceStatistics);
            // This pairs with team 1's Home under the same flag. With the flag off, both teams
            // stay Unknown.
            viewModel.Team2Info.TeamAdvantage = gameRuleset.Setup.Configuration.IsNeutralVenueEnabled
                ? TeamAdvantage.Away
                : TeamAdvantage.Unknown;

            viewModel.EnsureTeamMembers((int)TeamIdDto.Team2);
            viewModel.EnsurePlayers((int)TeamIdDto.Team2);

            if (isPregamePlayerAsCoachSelectionEnabled)
                HandlePlayerAsCoach(viewModel.Team2Players, viewModel.Team2Members);
        }

        // This is called only after both teams' players are in place, since it works from the
        // players on the model.
        viewModel.SetGameTypeBasedOnPlayers();

        return viewModel;
    }

    /// <summary>
    /// Marks a staff member as PlayerAsCoach when a non-manual player's id equals theirs in all
    /// three id fields. Members that are already PlayerAsCoach are skipped, and matching members
    /// are changed in place. For example, a Coach whose three id fields equal a listed player's
    /// becomes PlayerAsCoach, while a manually added player never matches.
    /// </summary>
    private static void HandlePlayerAsCoach(PlayerViewModel[] players, TeamMemberViewModel[] members)
    {
        foreach (var member in members.Where(x => x.Type != TeamMemberTypeDto.PlayerAsCoach))
        {
            var player = players.FirstOrDefault(x => !x.Id.IsManual()
                && x.Id.QuadeTraId == member.Id.QuadeTraId
                && x.Id.StatsEngineId == member.Id.StatsEngineId
                && x.Id.StatsEngineExternalId == member.Id.StatsEngineExternalId);

            if (player is not null)
            {
                member.Type = TeamMemberTypeDto.PlayerAsCoach;
            }
        }
    }

    /// <summary>
    /// Converts players one by one with no sorting and no captain resolution from staff, unlike the
    /// fixture path.
    /// </summary>
    public PlayerViewModel[] CreatePlayers(IEnumerable<Player> players)
    {
        return players.Select(ConvertPlayer).ToArray();
    }

    /// <summary>
    /// Returns early if any player already has IsCaptain, so a flag from the fixture takes
    /// precedence over staff. Otherwise it takes the first staff entry of type Captain and flags
    /// the first player whose id matches on either of two id fields. The HasValue checks stop two
    /// null ids from counting as a match.
    /// </summary>
    private static void SetCaptain(PlayerViewModel[] players, Staff[] staff)
    {
        if (players.Any(x => x.IsCaptain))
        {
            return;
        }

        // Null staff, no Captain entry, or a Captain entry without an id all end the method with
        // no captain set.
        var captainPersonId = staff?.FirstOrDefault(x => x.StaffType == StaffType.Captain)?.Id;

        if (captainPersonId is null)
        {
            return;
        }

        var captain = players.FirstOrDefault(x =>
            (x.Id.QuadeTraId.HasValue && x.Id.QuadeTraId == captainPersonId.QuadeTraId)
            || (x.Id.StatsEngineId.HasValue && x.Id.StatsEngineId == captainPersonId.StatsEngineId));

        if (captain is not null)
        {
            captain.IsCaptain = true;
        }
    }

    /// <summary>
    /// Copies fixture team details onto the existing team model in place, leaving the bench and
    /// shooting directions set by Create. Team 1 always gets the home shirt set and team 2 the away
    /// set, and a null exhibition flag counts as false.
    /// </summary>
    private static void UpdateTeam(GeneralTeamViewModel team, TeamDetails teamDetails, TeamIdDto teamId)
    {
        team.TeamId = teamDetails.Id.Translate();
        team.ShortCode = teamDetails.TeamCode;
        team.Name = teamDetails.TeamName;
        team.ShortName = teamDetails.TeamNickname;
        team.NameInternational = teamDetails.TeamNameInternational;
        team.ShortNameInternational = teamDetails.TeamNicknameInternational;
        team.CodeInternational = teamDetails.TeamCodeInternational;
        team.Website = teamDetails.Website;
        team.ShirtSet = teamId == TeamIdDto.Team1 ? ShirtSet.Home : ShirtSet.Away;
        team.IsExhibitionGame = teamDetails.IsExhibition ?? false;
    }

    /// <summary>
    /// A missing statistics object or a null count becomes 0, so a team without data shows 0 wins
    /// and 0 losses.
    /// </summary>
    private static void UpdateStatistics(GeneralTeamViewModel team, TeamStatistics competitionStatistics, TeamStatistics conferenceStatistics)
    {
        team.CompetitionWins = competitionStatistics?.Wins ?? 0;
        team.CompetitionLosses = competitionStatistics?.Losses ?? 0;
        team.ConferenceWins = conferenceStatistics?.Wins ?? 0;
        team.ConferenceLosses = conferenceStatistics?.Losses ?? 0;
    }

    /// <summary>
    /// Missing Match, Venue, League or Competition objects give null fields, except the two
    /// competition names, which become empty strings. IsNeutralVenue and IsConferenceGame are set
    /// only when the default ruleset enables them. Otherwise they keep whatever the new model
    /// starts with.
    /// </summary>
    private GeneralGameInfoViewModel ConvertToGeneralGameInfoViewModel(MatchInformation matchInfo)
    {
        var gameRuleset = _gameRulesetProvider.GetDefaultGameRuleset();

        var generalInfo = new GeneralGameInfoViewModel
        {
            Id = Translate(matchInfo.Match?.Id),
            Number = matchInfo.Match?.GameNumber,
            CompetitionName = matchInfo.Competition?.CompetitionName ?? string.Empty,
            CompetitionNameInternational = matchInfo.Competition?.CompetitionNameInternational ?? string.Empty,
            Country = matchInfo.Venue?.Country,
            City = matchInfo.Venue?.Suburb,
            Venue = matchInfo.Venue?.VenueName,
            Court = matchInfo.Venue?.SurfaceName,
            ScheduledOn = matchInfo.Match?.MatchTimeUtc.ChangeKindToUtc(),
            VenueNameInternational = matchInfo.Venue?.VenueNameInternational,
            LeagueAbbrev = matchInfo.League?.LeagueAbbrev,
            Gender = ToGender(matchInfo.Competition?.Gender),
            CourtType = gameRuleset.Game.Configuration.DefaultCourtType.ToEventCourtType()
        };

        if (gameRuleset.Setup.Configuration.IsNeutralVenueEnabled)
        {
            // A missing Match or a null flag counts as not neutral.
            generalInfo.IsNeutralVenue = matchInfo.Match?.AtNeutralVenue ?? false;
        }

        if (gameRuleset.Setup.Configuration.IsConferenceGameEnabled)
        {
            generalInfo.IsConferenceGame = matchInfo.Match?.IsConferenceGame;
        }

        return generalInfo;
    }

    /// <summary>
    /// Maps one stored player field by field. Height is converted to text with ToString, and a null
    /// captain flag counts as false. The Gender and Year translators throw
    /// ArgumentOutOfRangeException for enum values they do not list, which aborts the whole
    /// conversion.
    /// </summary>
    private static PlayerViewModel ConvertPlayer(Player player)
    {
        return new PlayerViewModel
        {
            Id = player.Id.Translate(),
            PlayingNumber = player.Pno,
            ShirtNumber = player.ShirtNumber,
            Name = player.FirstName,
            Surname = player.FamilyName,
            InternationalName = player.InternationalFirstName,
            InternationalSurname = player.InternationalFamilyName,
            Position = player.PlayingPosition,
            Height = player.Height.ToString(),
            Gender = Translate(player.Gender),
            TvName = player.TvName,
            Dob = player.DateOfBirth,
            Nickname = player.NickName,
            NationalityCode = player.NationalityCode,
            NationalityCodeIoc = player.NationalityCodeIoc,
            Nationality = player.Nationality,
            NamePronunciation = player.NamePronunciation,
            ScoreboardName = player.ScoreboardName,
            HomeShirtNumber = player.HomeShirtNumber,
            AwayShirtNumber = player.AwayShirtNumber,
            Year = Translate(player.Details?.PlayerYear),
            SportClass = GetSportClass(player.SportClass),
            License = player.License,
            IsCaptain = player.IsCaptain ?? false
        };
    }

    /// <summary>
    /// Commas are swapped for dots before invariant-culture parsing, so "2,5" and "2.5" both give
    /// 2.5. Null input fails the parse and returns null, as does any value outside the allowed
    /// list, such as "6" or "2.25".
    /// </summary>
    private static float? GetSportClass(string sportClass)
    {
        if (!float.TryParse(
                sportClass?.Replace(',', '.'),
                NumberStyles.Any,
                CultureInfo.InvariantCulture,
                out var parsedValue))
        {
            return null;
        }

        if (parsedValue.NotIn(_validSportClasses))
        {
            return null;
        }

        return parsedValue;
    }

    /// <summary>
    /// Null and Unknown both become Unknown. Unlisted values throw.
    /// </summary>
    private static Gender Translate(LocalStorage.Models.V2.Gender? value)
    {
        return value switch
        {
            null => Gender.Unknown,
            LocalStorage.Models.V2.Gender.Unknown => Gender.Unknown,
            LocalStorage.Models.V2.Gender.Male => Gender.Male,
            LocalStorage.Models.V2.Gender.Female => Gender.Female,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        };
    }

    /// <summary>
    /// A null id becomes IdViewModel.Empty(). Otherwise LiveStatsId is always 0 and the three other
    /// id fields are copied.
    /// </summary>
    private static IdViewModel Translate(Id value)
    {
        if (value is null)
            return IdViewModel.Empty();
        return new IdViewModel
        {
            LiveStatsId = 0,
            QuadeTraId = value.QuadeTraId,
            StatsEngineId = value.StatsEngineId,
            StatsEngineExternalId = value.StatsEngineExternalId
        };
    }

    /// <summary>
    /// Null becomes NotSpecified. The four listed years map one to one, and anything else throws.
    /// </summary>
    private static PlayerYear Translate(PlayerEnrollmentYear? value)
    {
        if (value == null)
            return PlayerYear.NotSpecified;
        return value switch
        {
            PlayerEnrollmentYear.Freshman => PlayerYear.Freshman,
            PlayerEnrollmentYear.Sophomore => PlayerYear.Sophomore,
            PlayerEnrollmentYear.Junior => PlayerYear.Junior,
            PlayerEnrollmentYear.Senior => PlayerYear.Senior,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        };
    }

    /// <summary>
    /// Sorts staff by type and then by StaffOrder, converts each entry, and drops those whose type
    /// has no team-member mapping. For each id and type pair, only the first entry after sorting is
    /// kept. Null staff gives an empty array.
    /// </summary>
    private static TeamMemberViewModel[] ConvertTeamMembers(Staff[] staff)
    {
        if (staff is null)
        {
            return Array.Empty<TeamMemberViewModel>();
        }

        staff = staff
            .OrderBy(s => s.StaffType)
            .ThenBy(s => s.StaffOrder)
            .ToArray();

        var convertedMembers = new List<TeamMemberViewModel>();

        foreach (var member in staff)
        {
            var teamMember = ConvertTeamMember(member);
            // Coach and AssistantCoach both map to Coach, so one person listed under both roles
            // appears only once.
            if (teamMember is not null && !convertedMembers.Any(a => a.Id == teamMember.Id && a.Type == teamMember.Type))
            {
                convertedMembers.Add(teamMember);
            }
        }

        return convertedMembers.ToArray();
    }

    /// <summary>
    /// Returns null when the staff type has no team-member mapping, and ConvertTeamMembers skips
    /// nulls. Every converted member starts as active.
    /// </summary>
    private static TeamMemberViewModel ConvertTeamMember(Staff member)
    {
        var teamMemberType = ToTeamMemberType(member.StaffType);
        if (teamMemberType is null)
            return null;
        return new TeamMemberViewModel
        {
            Id = member.Id.Translate(),
            Type = teamMemberType,
            Name = member.FirstName,
            Surname = member.FamilyName,
            InternationalName = member.InternationalFirstName,
            InternationalSurname = member.InternationalFamilyName,
            Country = member.NationalityCodeIoc,
            TvName = member.TvName,
            Nickname = member.NickName,
            NamePronunciation = member.NamePronunciation,
            IsActive = true,
            License = member.License
        };
    }

    /// <summary>
    /// Orders staff by StaffOrder, then by numeric shirt number, converts each entry, and skips
    /// non-officials and repeated id and type pairs. The environment's league can limit which types
    /// are kept. When sequencing is enabled, the first two Referee entries are renamed afterwards.
    /// Null staff gives an empty array.
    /// </summary>
    private OfficialViewModel[] ConvertOfficials(Staff[] staff, bool assignUmpire1AndUmpire2BySequence)
    {
        if (staff is null)
        {
            return Array.Empty<OfficialViewModel>();
        }

        var convertedOfficials = new List<OfficialViewModel>();
        var mainReferee = false;

        // At equal StaffOrder, shirt numbers "12", "7" and "" sort as 7, 12, then the blank one,
        // which is ranked at int.MaxValue.
        foreach (var member in staff.OrderBy(o => o.StaffOrder).ThenBy(o => TryParseShirtNumberForOrdering(o.ShirtNumber)))
        {
            var official = ConvertOfficial(member);
            if (official is not null && !convertedOfficials.Any(a => a.Id == official.Id && a.OfficialType == official.OfficialType))
            {
                // Only the first Umpire entry keeps that type, and any later Umpire entry is
                // changed to Referee. The duplicate check above compares the type as it was before
                // this change.
                if (official.OfficialType == OfficialTypeDto.Umpire)
                {
                    if (mainReferee)
                    {
                        official.OfficialType = OfficialTypeDto.Referee;
                    }
                    else
                    {
                        mainReferee = true;
                    }
                }

                // For the MELTANIA league only MainReferee and Referee entries are kept. The check runs
                // after the demotion above, so a demoted main referee still passes it.
                if (_environment.League != League.Altavan || official.OfficialType.In(OfficialTypeDto.Umpire, OfficialTypeDto.Referee))
                {
                    convertedOfficials.Add(official);
                }
            }
        }

        // Three Referees in sorted order become Umpire1, Umpire2 and Referee. A single Referee
        // becomes Umpire1, and with none nothing changes.
        if (assignUmpire1AndUmpire2BySequence)
        {
            var referees = convertedOfficials.Where(x => x.OfficialType == OfficialTypeDto.Referee).ToArray();
            if (referees.Length == 1)
            {
                referees[0].OfficialType = OfficialTypeDto.Umpire1;
            }
            else if (referees.Length > 1)
            {
                referees[0].OfficialType = OfficialTypeDto.Umpire1;
                referees[1].OfficialType = OfficialTypeDto.Umpire2;
            }
        }
        return convertedOfficials.ToArray();
    }

    /// <summary>
    /// A blank, null or non-numeric shirt number sorts last. Negative numbers parse and sort before
    /// all others.
    /// </summary>
    private static int TryParseShirtNumberForOrdering(string shirtNumber)
    {
        if (!int.TryParse(shirtNumber, out var result))
        {
            //Shirt does not matter for ordering, set to maximum in order to stack all officials without shirt number at the end
            result = int.MaxValue;
        }

        return result;
    }

    /// <summary>
    /// Returns null when the staff type is not an official type, and ConvertOfficials skips nulls.
    /// The shirt number stays as raw text, and every official starts active.
    /// </summary>
    private static OfficialViewModel ConvertOfficial(Staff official)
    {
        var officialType = ToFixtureOfficialType(official.StaffType);
        if (officialType is null)
            return null;
        return new OfficialViewModel
        {
            Id = official.Id.Translate(),
            OfficialType = officialType,
            Name = official.FirstName,
            Surname = official.FamilyName,
            InternationalName = official.InternationalFirstName,
            InternationalSurname = official.InternationalFamilyName,
            Country = official.NationalityCodeIoc,
            ShirtNumber = official.ShirtNumber,
            TvName = official.TvName,
            Nickname = official.NickName,
            NamePronunciation = official.NamePronunciation,
            IsActive = true
        };
    }

    /// <summary>
    /// A null setup leaves the defaults untouched. Foul counts replace the defaults only when
    /// greater than zero, so 0 or null keeps the ruleset value. A non-null custom efficiency
    /// formula replaces the default formula.
    /// </summary>
    private static void OverrideRules(GameRulesViewModel originalRules, Setup setup)
    {
        if (setup == null)
            return;

        if (setup.FoulsPersonal > 0)
        {
            originalRules.FoulsPerPlayerPerGame = setup.FoulsPersonal.Value;
        }

        if (setup.FoulsBeforeBonus > 0)
        {
            originalRules.FoulsPerTeamBeforeBonus = setup.FoulsBeforeBonus.Value;
        }

        if (setup.FoulsTechnical > 0)
        {
            originalRules.FoulsTechnical = setup.FoulsTechnical.Value;
        }

        if (setup.CustomEfficiencyFormula is not null)
        {
            originalRules.EfficiencyFormula = setup.CustomEfficiencyFormula;
        }

        MapPeriodSettings(originalRules, setup);
        MapTimeoutSettings(originalRules, setup);
    }

    /// <summary>
    /// Period lengths arrive in minutes and the shot clock in seconds, and both are stored as whole
    /// milliseconds. A shot clock of 24 becomes 24000. Because of the early return, the shot clock
    /// is applied only when Periods is present.
    /// </summary>
    private static void MapPeriodSettings(GameRulesViewModel setupViewModel, Setup setup)
    {
        if (setup.Periods is null)
        {
            return;
        }

        if (setup.Periods.NumberOfPeriods.HasValue)
        {
            setupViewModel.NumberOfPeriods = setup.Periods.NumberOfPeriods.Value;
        }

        MapTimeInMilliseconds(setup.Periods.PeriodLength, value => setupViewModel.PeriodLengthInMilliseconds = value);

        MapTimeInMilliseconds(setup.Periods.ExtraTimeLength, value => setupViewModel.OverTimePeriodLengthInMilliseconds = value);

        MapTimeInMilliseconds(setup.Periods.BreakPeriod, value => setupViewModel.BreakPeriodLengthInMilliseconds = value);

        MapTimeInMilliseconds(setup.Periods.BreakHalfTime, value => setupViewModel.BreakHalfLengthInMilliseconds = value);

        if (setup.ShotClock.HasValue)
        {
            setupViewModel.ShotClockLengthInMilliseconds = (int)TimeSpan.FromSeconds(setup.ShotClock.Value).TotalMilliseconds;
        }
    }

    /// <summary>
    /// A null value leaves the target as it was. For example, 10 minutes becomes 600000 and 0.5
    /// becomes 30000, with any fractional millisecond truncated by the cast.
    /// </summary>
    private static void MapTimeInMilliseconds(double? setupValue, Action<int> target)
    {
        if (setupValue.HasValue)
        {
            target((int)TimeSpan.FromMinutes(setupValue.Value).TotalMilliseconds);
        }
    }

    /// <summary>
    /// A null Timeouts object leaves the defaults. Unlike the foul counts, each timeout count is
    /// applied whenever present, including 0.
    /// </summary>
    private static void MapTimeoutSettings(GameRulesViewModel setupViewModel, Setup setup)
    {
        if (setup.Timeouts is null)
        {
            return;
        }

        if (setup.Timeouts.TimeoutsStyle.HasValue)
        {
            setupViewModel.TimeoutCountingStyle = ToTimeoutCountingStyle(setup.Timeouts.TimeoutsStyle.Value);
        }

        MapTimeoutCount(setup.Timeouts.TimeoutsPeriod1, value => setupViewModel.MaxTimeoutsCountPeriod1 = value);
        MapTimeoutCount(setup.Timeouts.TimeoutsPeriod2, value => setupViewModel.MaxTimeoutsCountPeriod2 = value);
        MapTimeoutCount(setup.Timeouts.TimeoutsPeriod3, value => setupViewModel.MaxTimeoutsCountPeriod3 = value);
        MapTimeoutCount(setup.Timeouts.TimeoutsPeriod4, value => setupViewModel.MaxTimeoutsCountPeriod4 = value);
        MapTimeoutCount(setup.Timeouts.TimeoutsHalf1, value => setupViewModel.MaxTimeoutsCountHalf1 = value);
        MapTimeoutCount(setup.Timeouts.TimeoutsHalf2, value => setupViewModel.MaxTimeoutsCountHalf2 = value);
        MapTimeoutCount(setup.Timeouts.TimeoutsExtraTime, value => setupViewModel.MaxTimeoutsCountOvertime = value);

        // Allowed types are added to the ruleset's existing list and are never removed, and types
        // already present are not added again. A parsed subtype outside the four that
        // ToTimeoutSubtype handles makes it throw.
        foreach (var timeoutType in GetAllowedTimeoutTypes(setup.Timeouts.TimeoutsAllowed))
        {
            var timeOutSubtype = ToTimeoutSubtype(timeoutType);
            if (!setupViewModel.AvailableTimeoutTypes.Contains(timeOutSubtype))
            {
                setupViewModel.AvailableTimeoutTypes.Add(timeOutSubtype);
            }
        }
    }

    /// <summary>
    /// Splits on commas, drops empty pieces and parses each piece case-insensitively, silently
    /// skipping pieces that do not parse. The sequence is lazy, so the parsing happens during the
    /// caller's foreach.
    /// </summary>
    private static IEnumerable<ActionSubtype> GetAllowedTimeoutTypes(string timeoutsAllowed)
    {
        if (string.IsNullOrWhiteSpace(timeoutsAllowed))
            yield break;

        var timeoutTypes = timeoutsAllowed.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        foreach (var timeoutType in timeoutTypes)
        {
            if (Enum.TryParse<ActionSubtype>(timeoutType, true, out var result))
            {
                yield return result;
            }
        }
    }

    /// <summary>
    /// Applies any present count, including zero. A null count leaves the target unchanged.
    /// </summary>
    private static void MapTimeoutCount(int? setupValue, Action<int> target)
    {
        if (setupValue.HasValue)
        {
            target(setupValue.Value);
        }
    }

    /// <summary>
    /// Only Full, Short, Officials and Commercial are supported. Any other subtype throws
    /// NotSupportedException and aborts the fixture setup.
    /// </summary>
    private static TimeOutSubtype ToTimeoutSubtype(ActionSubtype dwhTimeoutType)
    {
        switch (dwhTimeoutType)
        {
            case ActionSubtype.Full: return TimeOutSubtype.Full;
            case ActionSubtype.Short: return TimeOutSubtype.Short;
            case ActionSubtype.Officials: return TimeOutSubtype.Officials;
            case ActionSubtype.Commercial: return TimeOutSubtype.Commercial;
            default: throw new NotSupportedException($"TimeOut type {dwhTimeoutType} is not supported.");
        }
    }

    /// <summary>
    /// Coach and AssistantCoach both become Coach, and HeadCoach becomes PlayerAsCoach. Every other
    /// listed type, and null, gives null so it is skipped, while an unlisted value throws.
    /// </summary>
    private static TeamMemberTypeDto? ToTeamMemberType(StaffType? type)
    {
        return type switch
        {
            null => null,
            StaffType.Coach => TeamMemberTypeDto.Coach,
            StaffType.AssistantCoach => TeamMemberTypeDto.Coach,
            StaffType.HeadCoach => TeamMemberTypeDto.PlayerAsCoach,
            StaffType.Captain => null,
            StaffType.ViceCaptain => null,
            StaffType.Umpire2 => null,
            StaffType.Referee => null,
            StaffType.Umpire => null,
            StaffType.CrewChief => null,
            StaffType.Timekeeper => null,
            StaffType.Team => null,
            StaffType.Scorekeeper => null,
            StaffType.AssistantScorekeeper => null,
            StaffType.Commissioner => null,
            StaffType.MedicalStaff => null,
            StaffType.MatchOfficial => null,
            StaffType.Statistician => null,
            StaffType.AssistantReferee => null,
            StaffType.TechnicalDelegate => null,
            StaffType.ShotClockOperator => null,
            StaffType.Umpire1 => null,
            _ => throw new ArgumentOutOfRangeException(nameof(type), type, null),
        };
    }

    /// <summary>
    /// Umpire maps to Umpire1, while both Umpire2 and Umpire1 map to Umpire2. Coaching, captain and
    /// other non-official types, and null, give null so they are skipped, and an unlisted value
    /// throws.
    /// </summary>
    private static OfficialTypeDto? ToFixtureOfficialType(StaffType? type)
    {
        return type switch
        {
            null => null,
            StaffType.Referee => OfficialTypeDto.Referee,
            StaffType.Umpire => OfficialTypeDto.Umpire1,
            StaffType.Timekeeper => OfficialTypeDto.Timekeeper,
            StaffType.Scorekeeper => OfficialTypeDto.Scorekeeper,
            StaffType.AssistantScorekeeper => OfficialTypeDto.AsstScorekeeper,
            StaffType.Umpire2 => OfficialTypeDto.Umpire2,
            StaffType.Commissioner => OfficialTypeDto.Commissioner,
            StaffType.TechnicalDelegate => OfficialTypeDto.TechnicalDelegate,
            StaffType.ShotClockOperator => OfficialTypeDto.ShotClockOperator,
            StaffType.Umpire1 => OfficialTypeDto.Umpire2,
            StaffType.Coach => null,
            StaffType.AssistantCoach => null,
            StaffType.Captain => null,
            StaffType.ViceCaptain => null,
            StaffType.HeadCoach => null,
            StaffType.MedicalStaff => null,
            StaffType.MatchOfficial => null,
            StaffType.Statistician => null,
            StaffType.AssistantReferee => null,
            _ => throw new ArgumentOutOfRangeException(nameof(type), type, null),
        };
    }

    /// <summary>
    /// Period, Unlimited and Half map one to one. Any other value throws with the value in the
    /// message.
    /// </summary>
    private static TimeoutCountingStyleDto ToTimeoutCountingStyle(TimeoutsStyle value)
    {
        return value switch
        {
            TimeoutsStyle.Period => TimeoutCountingStyleDto.Period,
            TimeoutsStyle.Unlimited => TimeoutCountingStyleDto.Unlimited,
            TimeoutsStyle.Half => TimeoutCountingStyleDto.Half,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, $"Unexpected Timeouts Style: {value}.")
        };
    }

    /// <summary>
    /// Null or any unlisted value becomes Unknown, so unlike the player gender translator this
    /// mapper never throws.
    /// </summary>
    private static Gender ToGender(CompetitionGender? gender)
    {
        return gender switch
        {
            CompetitionGender.Male => Gender.Male,
            CompetitionGender.Female => Gender.Female,
            _ => Gender.Unknown,
        };
    }
}
