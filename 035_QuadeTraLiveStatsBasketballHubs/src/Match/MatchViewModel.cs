/*
 * Carries a full match snapshot as a data contract: identity and fixture ids, rules, state and
 * clock, both teams' scoreboards and rosters, the action log, and display settings. Every member
 * has an explicit camelCase wire name. Most members are marked required, so deserialising a
 * payload that lacks them fails. IsTestGame and IsSetupAutomatically are not stored, because both
 * are computed from other members on each read.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.GameRules;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.GameMessages;
using QuadeTra.LiveStats.Hubs.Game.Models;
using QuadeTra.LiveStats.Hubs.Licensing.Models;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match;

/// <summary>
/// With DataContract, only members marked DataMember are serialised.
/// </summary>
[DataContract]
public class MatchViewModel
{
    [DataMember(IsRequired = true, Name = "id")]
    public IdViewModel Id { get; set; }

    [DataMember(IsRequired = true, Name = "matchId")]
    public string MatchId { get; set; }

    /// <summary>
    /// This is true only for a Remote game that is not a test game. Example: with matching fixture
    /// ids and GameKind Remote it is true. If the ids differ it is false whatever the kind.
    /// </summary>
    [DataMember(IsRequired = true, Name = "isSetupAutomatically")]
    public bool IsSetupAutomatically => !IsTestGame && GameKind == GameKind.Remote;

    /// <summary>
    /// C# string inequality is ordinal and case-sensitive. When both ids are null they compare
    /// equal, so the game does not count as a test game.
    /// </summary>
    [DataMember(IsRequired = true, Name = "isTestGame")]
    public bool IsTestGame => FixtureId != OriginalFixtureId;

    [DataMember(IsRequired = true, Name = "gameKind")]
    public GameKind GameKind { get; set; }

    [DataMember(IsRequired = true, Name = "fixtureId")]
    public string FixtureId { get; set; }

    [DataMember(IsRequired = true, Name = "originalFixtureId")]
    public string OriginalFixtureId { get; set; }

    [DataMember(IsRequired = true, Name = "scheduledDate")]
    public DateTime ScheduledDate { get; set; }

    [DataMember(IsRequired = true, Name = "allowPostGameEdits")]
    public bool AllowPostGameEdits { get; set; }

    [DataMember(IsRequired = true, Name = "gameRules")]
    public GameRulesViewModel GameRules { get; set; }

    [DataMember(IsRequired = true, Name = "state")]
    public GameState State { get; set; }

    [DataMember(IsRequired = true, Name = "gameTime")]
    public GameTimeViewModel GameTime { get; set; }

    [DataMember(IsRequired = true, Name = "team1Scoreboard")]
    public TeamScoreboardViewModel Team1Scoreboard { get; set; }

    [DataMember(IsRequired = true, Name = "team2Scoreboard")]
    public TeamScoreboardViewModel Team2Scoreboard { get; set; }

    [DataMember(IsRequired = true, Name = "team1Players")]
    public PlayerViewModel[] Team1Players { get; set; }

    [DataMember(IsRequired = true, Name = "team1Members")]
    public TeamMemberViewModel[] Team1Members { get; set; }

    [DataMember(IsRequired = true, Name = "team2Players")]
    public PlayerViewModel[] Team2Players { get; set; }

    [DataMember(IsRequired = true, Name = "team2Members")]
    public TeamMemberViewModel[] Team2Members { get; set; }

    /// <summary>
    /// Holds the action log containers in the order supplied by whoever builds the model.
    /// </summary>
    [DataMember(IsRequired = true, Name = "gameActions")]
    public List<ActionContainerViewModel> GameActions { get; set; }

    [DataMember(IsRequired = true, Name = "gameMessage")]
    public GameMessageViewModel GameMessage { get; set; }

    [DataMember(IsRequired = true, Name = "configuration")]
    public MatchConfigurationModel Configuration { get; set; }

    [DataMember(IsRequired = false, Name = "powerSupplyStatus")]
    public PowerSupplyStatusViewModel PowerSupplyStatus { get; set; }

    [DataMember(IsRequired = true, Name = "shotMarkers")]
    public ShotMarkerViewModel[] ShotMarkers { get; set; }

    [DataMember(IsRequired = true, Name = "licenseDetails")]
    public LicenseDetailedInfo LicenseDetails { get; set; }

    [DataMember(IsRequired = true, Name = "andOneSituation")]
    public AndOneSituationModel AndOneSituationModel { get; set; }

    [DataMember(IsRequired = true, Name = "scoreStatus")]
    public ScoreStatusDto ScoreStatus { get; set; }

    [DataMember(IsRequired = false, Name = "webcastUrl")]
    public string WebcastUrl { get; set; }

    /// <summary>
    /// SpectatorsCount is not required on the wire, but as an int it always carries a value, which
    /// is zero unless set.
    /// </summary>
    [DataMember(IsRequired = false, Name = "spectatorsCount")]
    public int SpectatorsCount { get; set; }

    /// <summary>
    /// Reports and on-screen display each keep their own name format, so one can change without the
    /// other.
    /// </summary>
    [DataMember(IsRequired = true, Name = "reportsNamesFormat")]
    public NamesFormat ReportsNamesFormat { get; set; }

    [DataMember(IsRequired = true, Name = "displayNamesFormat")]
    public NamesFormat DisplayNamesFormat { get; set; }

    [DataMember(IsRequired = true, Name = "comments")]
    public string[] Comments { get; set; }

    [DataMember(IsRequired = false, Name = "periodShootingDirections")]
    public PeriodShootingDirections[] PeriodShootingDirections { get; set; }

    /// <summary>
    /// The C# required modifier forces every object initializer to set TeamSide at compile time.
    /// This is separate from the DataMember IsRequired flag, which governs only the wire format.
    /// </summary>
    [DataMember(IsRequired = true, Name = "teamSide")]
    public required TeamSideViewModel TeamSide { get; set; }
}
