/*
 * Serializable snapshot of one whole match. It holds fixture identity, schedule, rules, clock and
 * state, both teams' scoreboards and players, and the logged actions. It also carries the current
 * game message, power and license details, shot markers and name formats. Most members are plain
 * settable properties with required data member names. Two flags, test game and automatic setup,
 * are computed from the fixture identifiers instead of being stored. Configurations is the only
 * member the class creates itself; every other reference member stays null until a caller assigns
 * it.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.GameRules;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Licensing;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Licensing.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.GameMessages;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataWarehouse;
using QuadeTra.LiveStats.Instrumentation;
using QuadeTra.LiveStats.Utils.PowerManagement;

#endregion

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match
{
    [System.Runtime.Serialization.DataContract]
    public class MatchViewModel
    {
        /// <summary>
        /// Configurations has only a getter, so this constructor is the one place it is assigned;
        /// callers change what it contains, not the reference.
        /// </summary>
        public MatchViewModel()
        {
            Configurations = new MatchConfigurations();
        }

        /// <summary>
        /// True only for a non-test game whose fixture id passes IsDwhFixtureKey; a test game is
        /// never marked as set up automatically, even if its id qualifies.
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name = "isSetupAutomatically", IsRequired = true)]
        public bool IsSetupAutomatically => !IsTestGame && FixtureId.IsDwhFixtureKey();

        /// <summary>
        /// A game is a test game whenever FixtureId differs from OriginalFixtureId; when both are
        /// null they compare equal and the game is not a test game.
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name = "isTestGame", IsRequired = true)]
        public bool IsTestGame => FixtureId != OriginalFixtureId;

        [System.Runtime.Serialization.DataMember(Name = "fixtureId", IsRequired = true)]
        public string FixtureId { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "originalFixtureId", IsRequired = true)]
        public string OriginalFixtureId { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "matchId", IsRequired = true)]
        public int MatchId { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "leagueMatchId", IsRequired = true)]
        public string LeagueMatchId { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "scheduledDate", IsRequired = true)]
        public DateTime ScheduledDate { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "allowPostGameEdits", IsRequired = true)]
        public bool AllowPostGameEdits { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "gameRules", IsRequired = true)]
        public GameRulesViewModel GameRules { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "state", IsRequired = true)]
        public MatchStateDto State { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "gameTime", IsRequired = true)]
        public GameTimeViewModel GameTime { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "team1Scoreboard", IsRequired = true)]
        public TeamScoreboardViewModel Team1Scoreboard { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "team2Scoreboard", IsRequired = true)]
        public TeamScoreboardViewModel Team2Scoreboard { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "team1Players", IsRequired = true)]
        public PlayerViewModel[] Team1Players { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "team2Players", IsRequired = true)]
        public PlayerViewModel[] Team2Players { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "gameActions", IsRequired = true)]
        public List<ActionContainerViewModel> GameActions { get; set; }

        /// <summary>
        /// Holds a concrete GameMessageViewModel subclass; the base type's KnownType list is what
        /// lets the serializer write that subclass here.
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name = "gameMessage", IsRequired = true)]
        public GameMessageViewModel GameMessage { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "configurations", IsRequired = true)]
        public MatchConfigurations Configurations { get; }

        /// <summary>
        /// Not required, so incoming data may leave out power information without deserialization
        /// failing.
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name = "powerSupplyStatus", IsRequired = false)]
        public PowerSupplyStatusViewModel PowerSupplyStatus { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "shotMarkers", IsRequired = true)]
        public ShotMarkerViewModel[] ShotMarkers { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "licenseDetails", IsRequired = true)]
        public LicenseDetailedInfo LicenseDetails { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "andOneSituation", IsRequired = true)]
        public AndOneSituationModel AndOneSituationModel { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "scoreStatus", IsRequired = true)]
        public ScoreStatusDto ScoreStatus { get; set; }

        /// <summary>
        /// The webcast link and the spectator count are optional in the contract in the same way.
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name = "webcastUrl", IsRequired = false)]
        public string WebcastUrl { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "spectatorsCount", IsRequired = false)]
        public int SpectatorsCount { get; set; }

        /// <summary>
        /// Two separate name formats are carried, one for reports and one for display, so each can
        /// be set on its own.
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name = "reportsNamesFormat", IsRequired = true)]
        public NamesFormat ReportsNamesFormat { get; set; }
        
        [System.Runtime.Serialization.DataMember(Name = "displayNamesFormat", IsRequired = true)]
        public NamesFormat DisplayNamesFormat { get; set; }
    }
}
