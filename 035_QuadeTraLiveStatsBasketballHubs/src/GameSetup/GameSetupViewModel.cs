/*
 * Holds the game setup data exchanged with clients as a data contract: fixture identity, match
 * state, general and team info, rules, print and operating settings, license details, rosters,
 * officials and statisticians. The Ensure methods pad rosters and officials with blank entries up
 * to required counts and then sort them. SetMatchState stores the finish state in a private field
 * so that a later call passing only a match state still maps through it. Clone produces a separate
 * copy through a Json.NET serialize and deserialize round trip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.Comparison;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.GameRules;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.GeneralGameInfo;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.OperatingMode;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.OfficialsInfo;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.PrintSettings;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.StatisticiansInfo;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.TeamInfo;
using QuadeTra.LiveStats.Hubs.Game.Models;
using QuadeTra.LiveStats.Hubs.Licensing.Models;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Hubs.GameSetup;

[DataContract]
public sealed class GameSetupViewModel
{
    [IgnoreDataMember]
    private MatchStateDto? _state;
    /// <summary>
    /// Remembers the last finish state passed to SetMatchState. Until one is given,
    /// GetValueOrDefault yields the enum's default value.
    /// </summary>
    [IgnoreDataMember]
    private FinishStateDto? _matchFinish;

    [DataMember(Name = "fixtureId", IsRequired = true)]
    public string FixtureId { get; set; } = string.Empty;
    [DataMember(Name = "isSetupAutomatically")]
    public bool IsSetupAutomatically { get; set; }

    [DataMember(Name = "originalFixtureId", IsRequired = true)]
    public string OriginalFixtureId { get; set; }
    /// <summary>
    /// Computed on every read, so it is true whenever FixtureId differs from OriginalFixtureId. It
    /// is written out but has no setter, so deserialization cannot set it.
    /// </summary>
    [DataMember(Name = "isTestGame", IsRequired = true)]
    public bool IsTestGame => FixtureId != OriginalFixtureId;

    [DataMember(Name = "matchState", IsRequired = true)]
    public GameState MatchState { get; set; }
    [DataMember(Name = "generalInfo", IsRequired = true)]
    public GeneralGameInfoViewModel GeneralInfo { get; set; } = new GeneralGameInfoViewModel();
    [DataMember(Name = "team1Info", IsRequired = true)]
    public GeneralTeamViewModel Team1Info { get; set; }
    [DataMember(Name = "team2Info", IsRequired = true)]
    public GeneralTeamViewModel Team2Info { get; set; }

    [DataMember(Name = "rules", IsRequired = true)]
    public GameRulesViewModel Rules { get; set; }
    [DataMember(Name = "printSettings", IsRequired = true)]
    public PrintSettingsViewModel PrintSettings { get; set; }
    [DataMember(Name = "operatingMode", IsRequired = true)]
    public OperatingModeViewModel OperatingMode { get; set; }
    [DataMember(Name = "config", IsRequired = false)]
    public GameSetupConfigurations? Config { get; set; }

    [DataMember(Name = "licenseDetails", IsRequired = true)]
    public LicenseDetailedInfo LicenseDetails { get; set; }
    /// <summary>
    /// This property has no DataMember attribute, so it is not part of the contract and is reset to
    /// false in a Clone copy.
    /// </summary>
    public bool LicenseOptionsSet { get; set; }

    [DataMember(Name = "displayNamesFormat", IsRequired = true)]
    public NamesFormat DisplayNamesFormat { get; set; }

    [DataMember(Name = "team1Members", IsRequired = true)]
    public TeamMemberViewModel[] Team1Members { get; set; } = Array.Empty<TeamMemberViewModel>();
    [DataMember(Name = "team1Players", IsRequired = true)]
    public PlayerViewModel[] Team1Players { get; set; } = Array.Empty<PlayerViewModel>();
    [DataMember(Name = "team2Members", IsRequired = false)]
    public TeamMemberViewModel[] Team2Members { get; set; } = Array.Empty<TeamMemberViewModel>();
    [DataMember(Name = "team2Players", IsRequired = true)]
    public PlayerViewModel[] Team2Players { get; set; } = Array.Empty<PlayerViewModel>();

    [DataMember(Name = "officials", IsRequired = false)]
    public OfficialViewModel[] Officials { get; set; } = Array.Empty<OfficialViewModel>();
    [DataMember(Name = "statisticians", IsRequired = false)]
    public StatisticianViewModel[] Statisticians { get; set; } = Array.Empty<StatisticianViewModel>();

    [DataMember(Name = "comparisonDetails", IsRequired = false)]
    public ComparisonResultModel[]? OriginalComparisonDetails { get; set; }

    /// <summary>
    /// Makes sure team 1 or team 2 has at least one coach and two assistant coaches, adding blank
    /// active entries where needed. Any other team number returns without a change. Existing
    /// members are never removed.
    /// </summary>
    public void EnsureTeamMembers(int teamNo)
    {
        if (teamNo is not (1 or 2))
        {
            return;
        }

        var existingMembers = teamNo == 1 ? Team1Members : Team2Members;
        // A null roster is treated as empty, so the list copy below does not throw.
        existingMembers ??= Array.Empty<TeamMemberViewModel>();
        var members = new List<TeamMemberViewModel>(existingMembers);
        AddMissingTeamMember(members, TeamMemberTypeDto.Coach);
        AddMissingTeamMember(members, TeamMemberTypeDto.AssistantCoach, 2);

        // Sorts by the Type enum's order, then places entries whose IsEmpty is false before blank
        // ones of the same type. For example, with one filled assistant coach, a coach is inserted
        // and one blank assistant is appended; after sorting, the filled assistant comes before
        // the blank one.
        var resultMembers = members.OrderBy(m => m.Type)
            .ThenBy(m => m.IsEmpty())
            .ToArray();

        if (teamNo == 1)
        {
            Team1Members = resultMembers;
        }
        else
        {
            Team2Members = resultMembers;
        }
    }

    /// <summary>
    /// Pads the chosen team's roster with blank players until it holds at least five. Longer
    /// rosters are kept as they are, and teams other than 1 or 2 are ignored. For example, three
    /// players gain two blanks at the end.
    /// </summary>
    public void EnsurePlayers(int teamNo)
    {
        if (teamNo is not (1 or 2))
        {
            return;
        }

        var existingPlayers = teamNo == 1 ? Team1Players : Team2Players;
        existingPlayers ??= Array.Empty<PlayerViewModel>();
        var players = new List<PlayerViewModel>(existingPlayers);

        while (players.Count < 5)
        {
            players.Add(new PlayerViewModel());
        }

        if (teamNo == 1)
        {
            Team1Players = players.ToArray();
        }
        else
        {
            Team2Players = players.ToArray();
        }

    }

    public void SetMatchState(MatchStateDto matchState)
    {
        // The finish state from an earlier two-argument call still applies here.
        _state = matchState;
        MatchState = matchState.ToHubGameState(_matchFinish.GetValueOrDefault());
    }

    public void SetMatchState(MatchStateDto matchState, FinishStateDto matchFinish)
    {
        _state = matchState;
        _matchFinish = matchFinish;
        MatchState = matchState.ToHubGameState(_matchFinish.GetValueOrDefault());
    }

    /// <summary>
    /// The input is enumerated once and sorted by the OrderByShirtNumberAndSurname extension before
    /// it is stored. An unspecified or unexpected team throws before either roster is touched.
    /// </summary>
    public void SetAndOrderPlayers(TeamIdDto teamId, IEnumerable<PlayerViewModel> players)
    {
        var orderedPlayers = players.OrderByShirtNumberAndSurname().ToArray();

        switch (teamId)
        {
            case TeamIdDto.Team1:
                Team1Players = orderedPlayers;
                break;
            case TeamIdDto.Team2:
                Team2Players = orderedPlayers;
                break;
            case TeamIdDto.Unspecified:
                throw new InvalidOperationException("Unspecified team is not supported");
            default:
                throw new InvalidOperationException($"Unexpected team ID encountered: {teamId}");
        }
    }

    /// <summary>
    /// For each cardinality, adds blank active officials of that type until the count reaches Min.
    /// If a type appears twice, each check uses the running count, so the larger Min is the one
    /// that takes effect. A null array leaves Officials unchanged and unsorted.
    /// </summary>
    public void EnsureOfficials(OfficialsCardinality[] cardinalities)
    {
        if (cardinalities == null)
        {
            return;
        }

        var officials = new List<OfficialViewModel>(Officials ?? Array.Empty<OfficialViewModel>());

        foreach (var cardinality in cardinalities)
        {
            AddMissingOfficial(officials, cardinality.OfficialType, cardinality.Min);
        }

        // Groups officials by type, with entries whose IsEmpty is false ahead of blank ones within
        // each type.
        Officials = officials.OrderBy(o => o.OfficialType)
                             .ThenBy(o => o.IsEmpty()).ToArray();
    }

    /// <summary>
    /// Recounts the members of the given type on each pass, so nothing is added once the existing
    /// count meets neededQuantity. Coaches are inserted at the front and other types are appended.
    /// </summary>
    private static void AddMissingTeamMember(IList<TeamMemberViewModel> members, TeamMemberTypeDto memberType, int neededQuantity = 1)
    {
        while (members.Count(m => m.Type == memberType) < neededQuantity)
        {
            if (memberType == TeamMemberTypeDto.Coach)
            {
                members.Insert(0, new TeamMemberViewModel { Type = memberType, IsActive = true });
            }
            else
            {
                members.Add(new TeamMemberViewModel { Type = memberType, IsActive = true });
            }
        }
    }

    private static void AddMissingOfficial(List<OfficialViewModel> officials, OfficialTypeDto officialType, int neededQuantity = 1)
    {
        while (officials.Count(o => o.OfficialType == officialType) < neededQuantity)
        {
            officials.Add(new OfficialViewModel { OfficialType = officialType, IsActive = true });
        }
    }

    /// <summary>
    /// Json.NET honors the DataContract attribute, so only DataMember properties survive the round
    /// trip. The private state fields and LicenseOptionsSet come back at their defaults, and the
    /// result is not null-checked beyond the forgiving operator.
    /// </summary>
    public GameSetupViewModel Clone()
    {
        var json = JsonConvert.SerializeObject(this);
        return JsonConvert.DeserializeObject<GameSetupViewModel>(json)!;
    }

    /// <summary>
    /// Converts the DTO value through GetShirtSet, which throws for values it does not map, and
    /// assigns it to the matching team's info. Unspecified or other team IDs throw.
    /// </summary>
    public void SetShirtSet(TeamIdDto teamId, ShirtSetDto shirtSet)
    {
        switch (teamId)
        {
            case TeamIdDto.Team1:
                Team1Info.ShirtSet = GetShirtSet(shirtSet);
                break;
            case TeamIdDto.Team2:
                Team2Info.ShirtSet = GetShirtSet(shirtSet);
                break;
            case TeamIdDto.Unspecified:
                throw new InvalidOperationException("Unspecified team is not supported");
            default:
                throw new InvalidOperationException($"Unexpected team ID encountered: {teamId}");
        }
    }

    /// <summary>
    /// Chooses wheelchair basketball only when each team has at least two players with a positive
    /// SportClass, where a null class counts as 0. For example, three classed players on team 1 but
    /// only one on team 2 gives Basketball. The existing GameType is always overwritten.
    /// </summary>
    public void SetGameTypeBasedOnPlayers()
    {
        var moreThanOnePlayersForEachTeamHaveSportsClass =
            Team1Players.Count(p => (p.SportClass ?? 0) > 0) > 1 &&
            Team2Players.Count(p => (p.SportClass ?? 0) > 0) > 1;

        GeneralInfo.GameType = moreThanOnePlayersForEachTeamHaveSportsClass ? GameTypeDto.WheelchairBasketball : GameTypeDto.Basketball;
    }

    /// <summary>
    /// Returns the stored array itself, so changes made to its elements show up in this model.
    /// </summary>
    public PlayerViewModel[] GetPlayers(TeamIdDto teamId)
    {
        return teamId switch
        {
            TeamIdDto.Team1 => Team1Players,
            TeamIdDto.Team2 => Team2Players,
            _ => throw new ArgumentOutOfRangeException(nameof(teamId), teamId, null)
        };
    }

    /// <summary>
    /// Maps each DTO shirt set to the hub enum one-to-one. Any value outside Unknown, Home and Away
    /// throws ArgumentOutOfRangeException.
    /// </summary>
    private static ShirtSet GetShirtSet(ShirtSetDto setDto) => setDto switch
    {
        ShirtSetDto.Unknown => ShirtSet.Unknown,
        ShirtSetDto.Home => ShirtSet.Home,
        ShirtSetDto.Away => ShirtSet.Away,
        _ => throw new ArgumentOutOfRangeException(nameof(setDto), setDto, null)
    };
}
