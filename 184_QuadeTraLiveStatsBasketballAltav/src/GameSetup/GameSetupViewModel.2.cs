/*
 * Holds the editable setup of one basketball game as a data contract and builds its default state.
 * Both constructors and Clear run Initialize. Initialize sets fixed defaults and then calls the
 * Ensure methods, so each team gets a coach, two assistant coaches and at least five player slots,
 * and the game gets a referee and two umpires. The Ensure methods only append blank entries and
 * never remove any. They also sort staff so that filled entries come before blank ones of the same
 * type. Clone copies the whole object through a JSON round trip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.Comparison;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.GameRules;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.GeneralGameInfo;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.OfficialsInfo;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.OperatingMode;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.PrintSettings;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.StatisticiansInfo;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.TeamInfo;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Licensing.DataContracts;
using Newtonsoft.Json;
using NamesFormat = QuadeTra.LiveStats.Basketball.Altavel.DataContracts.NamesFormat;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup
{
    [DataContract]
    public class GameSetupViewModel
    {
        [DataMember(Name = "isSetupAutomatically")]
        public bool IsSetupAutomatically { get; set; }

        [DataMember(Name = "fixtureId", IsRequired = true)]
        public string FixtureId { get; set; }

        [DataMember(Name = "originalFixtureId", IsRequired = true)]
        public string OriginalFixtureId { get; set; }

        /// <summary>
        /// Derived rather than stored: it is true whenever FixtureId differs from
        /// OriginalFixtureId. Two nulls compare equal and give false. It has no setter, so Clone
        /// recomputes it from the two copied IDs.
        /// </summary>
        [DataMember(Name = "isTestGame", IsRequired = true)]
        public bool IsTestGame => FixtureId != OriginalFixtureId;

        [DataMember(Name = "matchState", IsRequired = true)]
        public MatchStateDto MatchState { get; set; }

        [DataMember(Name = "generalInfo", IsRequired = true)]
        public GeneralGameInfoViewModel GeneralInfo { get; set; }

        /// <summary>
        /// Inside this class only Initialize assigns it, so outside code can edit the team's
        /// properties but cannot swap in a different object.
        /// </summary>
        [DataMember(Name = "team1Info", IsRequired = true)]
        public GeneralTeamViewModel Team1Info { get; private set; }

        [DataMember(Name = "team1Members", IsRequired = true)]
        public TeamMemberViewModel[] Team1Members { get; set; }

        [DataMember(Name = "team1Players", IsRequired = true)]
        public PlayerViewModel[] Team1Players { get; set; }

        [DataMember(Name = "team2Info", IsRequired = true)]
        public GeneralTeamViewModel Team2Info { get; private set; }

        /// <summary>
        /// Not required in the contract, yet Initialize still fills it with a coach and two
        /// assistant coaches, as for team 1.
        /// </summary>
        [DataMember(Name = "team2Members", IsRequired = false)]
        public TeamMemberViewModel[] Team2Members { get; set; }

        [DataMember(Name = "team2Players", IsRequired = true)]
        public PlayerViewModel[] Team2Players { get; set; }

        [DataMember(Name = "officials", IsRequired = false)]
        public OfficialViewModel[] Officials { get; set; }

        [DataMember(Name = "statisticians", IsRequired = false)]
        public StatisticianViewModel[] Statisticians { get; set; }

        [DataMember(Name = "rules", IsRequired = true)]
        public GameRulesViewModel Rules { get; set; }

        [DataMember(Name = "printSettings", IsRequired = true)]
        public PrintSettingsViewModel PrintSettings { get; set; }

        [DataMember(Name = "operatingMode", IsRequired = true)]
        public OperatingModeViewModel OperatingMode { get; set; }

        [DataMember(Name = "config", IsRequired = false)]
        public GameSetupConfigurations Config { get; set; }

        [DataMember(Name = "licenseDetails", IsRequired = true)]
        public LicenseDetailedInfo LicenseDetails { get; set; }

        /// <summary>
        /// It has no DataMember, and a DataContract class serializes only marked members, so it is
        /// left out of JSON and a Clone comes back with false here.
        /// </summary>
        public bool LicenseOptionsSet { get; set; }

        [DataMember(Name = "displayNamesFormat", IsRequired = true)]
        public NamesFormat DisplayNamesFormat { get; set; }

        [DataMember(Name = "comparisonDetails", IsRequired = false)]
        public ComparisonResultModel[] OriginalComparisonDetails { get; set; }

        /// <summary>
        /// The flag is set before Initialize, and Initialize never touches it, so it survives later
        /// Clear calls.
        /// </summary>
        public GameSetupViewModel(bool isSetupAutomatically)
        {
            IsSetupAutomatically = isSetupAutomatically;
            Initialize();
        }

        /// <summary>
        /// Reruns Initialize only. Fixture IDs, license data, comparison details and both flags are
        /// left as they are. Existing officials, members and players are kept and only topped up,
        /// because the Ensure methods start from the current arrays.
        /// </summary>
        public void Clear()
        {
            Initialize();
        }

        private void Initialize()
        {
            MatchState = MatchStateDto.NotStarted;
            GeneralInfo = new GeneralGameInfoViewModel { ScheduledOn = DateTime.UtcNow };

            Team1Info = new GeneralTeamViewModel
            {
                Id = TeamIdDto.Team1,
                BenchLocation = LocationDto.Left,
                ShootingDirection = LocationDto.Right
            };

            Team2Info = new GeneralTeamViewModel
            {
                Id = TeamIdDto.Team2,
                BenchLocation = LocationDto.Right,
                ShootingDirection = LocationDto.Left
            };

            // These calls read the current arrays. On first construction those arrays are null, so
            // the full minimum sets are built from nothing.
            EnsureOfficials();

            EnsureTeamMembers(1);
            EnsureTeamMembers(2);

            EnsurePlayers(1);
            EnsurePlayers(2);

            Rules = new GameRulesViewModel();

            PrintSettings = new PrintSettingsViewModel
            {
                NumberOfCopies = 2,
                DefaultBoxScoreType = BoxScoreType.Standard,
                QuickPrintSettings = new QuickPrintSettingsViewModel
                {
                    NumberOfCopies = 2,
                    ReportType = ReportType.StandardBoxScore
                },
                ReportFooter = new ImageInfo { Base64 = DefaultReportImages.Footer, Format = DefaultReportImages.Type },
                ReportHeader = new ImageInfo { Base64 = DefaultReportImages.Header, Format = DefaultReportImages.Type }
            };

            OperatingMode = new OperatingModeViewModel();
            Config = new GameSetupConfigurations();
            DisplayNamesFormat = NamesFormat.Local;
        }

        /// <summary>
        /// IsSetupAutomatically starts false here. Clone's deserialization builds its copy through
        /// this constructor and then overwrites the flag from the copied data.
        /// </summary>
        public GameSetupViewModel()
            : this(false)
        { }

        /// <summary>
        /// Team numbers other than 1 or 2 are ignored without error, and a null array counts as
        /// empty. Missing staff are appended, then the list is sorted by member type and, within a
        /// type, by IsEmpty, where false sorts before true. Example: with only one non-empty
        /// assistant coach, a coach and a second assistant are added, and the existing assistant
        /// stays ahead of the new one. Members beyond the minimum are kept.
        /// </summary>
        public void EnsureTeamMembers(int teamNo)
        {
            if (teamNo < 1 || teamNo > 2)
            {
                return;
            }

            var members = (teamNo == 1 ? Team1Members : Team2Members) ?? new TeamMemberViewModel[0];

            var membersList = new List<TeamMemberViewModel>(members);

            AddMissingTeamMember(membersList, TeamMemberTypeDto.Coach);
            AddMissingTeamMember(membersList, TeamMemberTypeDto.AssistantCoach, 2);

            var result = membersList
                .OrderBy(m => m.Type)
                .ThenBy(m => m.IsEmpty())
                .ToArray();

            if (teamNo == 1)
            {
                Team1Members = result;
            }
            else
            {
                Team2Members = result;
            }
        }

        /// <summary>
        /// Appends blank players until there are five and never removes or reorders any. Two
        /// players become five, with three blanks at the end; eight stay eight.
        /// </summary>
        public void EnsurePlayers(int teamNo)
        {
            if (teamNo < 1 || teamNo > 2)
            {
                return;
            }

            var players = (teamNo == 1 ? Team1Players : Team2Players) ?? new PlayerViewModel[0];

            var playersList = new List<PlayerViewModel>(players);

            while (playersList.Count < 5)
            {
                playersList.Add(new PlayerViewModel());
            }

            if (teamNo == 1)
            {
                Team1Players = playersList.ToArray();
            }
            else
            {
                Team2Players = playersList.ToArray();
            }
        }

        /// <summary>
        /// Replaces the team's whole roster with the players sorted by OrderByShirtNumberAndSurname
        /// and, unlike EnsurePlayers, does not pad to five. The sort runs before the switch, so
        /// Unspecified or any unknown ID throws InvalidOperationException only after the input has
        /// been enumerated.
        /// </summary>
        public void SetAndOrderPlayers(TeamIdDto teamId, IEnumerable<PlayerViewModel> players)
        {
            var result = players.OrderByShirtNumberAndSurname().ToArray();

            switch (teamId)
            {
                case TeamIdDto.Team1:
                    Team1Players = result;
                    break;
                case TeamIdDto.Team2:
                    Team2Players = result;
                    break;
                case TeamIdDto.Unspecified:
                    throw new InvalidOperationException("Unspecified team is not supported");
                default:
                    throw new InvalidOperationException($"Unexpected team ID encountered: {teamId}");
            }
        }

        /// <summary>
        /// Needs one referee and two umpires. It orders them like EnsureTeamMembers does: by
        /// official type, then entries whose IsEmpty is false first.
        /// </summary>
        public void EnsureOfficials()
        {
            var officialsList = new List<OfficialViewModel>(Officials ?? new OfficialViewModel[0]);

            AddMissingOfficial(officialsList, OfficialTypeDto.Referee);
            AddMissingOfficial(officialsList, OfficialTypeDto.Umpire, 2);

            Officials = officialsList
                .OrderBy(o => o.OfficialType)
                .ThenBy(o => o.IsEmpty())
                .ToArray();
        }

        /// <summary>
        /// Recounts the members of the given type on every pass and appends active blanks until
        /// that count reaches neededQuantity. If there are already that many or more, nothing
        /// changes. Example: with neededQuantity 2 and one assistant coach present, exactly one
        /// entry is added.
        /// </summary>
        private static void AddMissingTeamMember(
            ICollection<TeamMemberViewModel> members,
            TeamMemberTypeDto memberType,
            int neededQuantity = 1)
        {
            while (members.Count(m => m.Type == memberType) < neededQuantity)
            {
                members.Add(new TeamMemberViewModel
                {
                    Type = memberType,
                    IsActive = true
                });
            }
        }

        /// <summary>
        /// Same rule as AddMissingTeamMember, applied to officials and counted by OfficialType.
        /// </summary>
        private static void AddMissingOfficial(
            ICollection<OfficialViewModel> officials,
            OfficialTypeDto officialType,
            int neededQuantity = 1)
        {
            while (officials.Count(o => o.OfficialType == officialType) < neededQuantity)
            {
                officials.Add(new OfficialViewModel
                {
                    OfficialType = officialType,
                    IsActive = true
                });
            }
        }

        /// <summary>
        /// Newtonsoft follows the DataContract attributes, so members without DataMember, such as
        /// LicenseOptionsSet, are not copied. The copy is built by the parameterless constructor,
        /// which runs Initialize, and then its members are overwritten with the serialized values.
        /// </summary>
        public GameSetupViewModel Clone()
        {
            return JsonConvert.DeserializeObject<GameSetupViewModel>(JsonConvert.SerializeObject(this));
        }
    }
}
