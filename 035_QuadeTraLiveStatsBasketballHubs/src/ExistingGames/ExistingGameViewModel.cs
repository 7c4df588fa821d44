/*
 * A serializable view model describing one locally stored game for the client. It is filled from a
 * LocalGame, or left empty by the parameterless constructor for deserialization.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Hubs.Game.Extensions;
using QuadeTra.LiveStats.Hubs.Game.Models;
using QuadeTra.LiveStats.LocalStorage.LocalGames;

namespace QuadeTra.LiveStats.Basketball.Hubs.ExistingGames
{
    [DataContract]
    public class ExistingGameViewModel
    {
        [DataMember(Name = "fixtureId")]
        public string FixtureId { get; set; }

        /// <summary>
        /// Derived from GameKind: true only for Remote games, false for Manual ones.
        /// </summary>
        [DataMember(IsRequired = true, Name = "isSetupAutomatically")]
        public bool IsSetupAutomatically => GameKind == GameKind.Remote;

        [DataMember(IsRequired = true, Name = "gameKind")]
        public GameKind GameKind { get; set; }

        [DataMember(Name = "competitionName")]
        public string CompetitionName { get; set; }

        [DataMember(IsRequired = true, Name = "scheduledDate")]
        public DateTime? ScheduledDate { get; set; }

        [DataMember(Name = "team1Name")]
        public string Team1Name { get; set; }

        [DataMember(Name = "team2Name")]
        public string Team2Name { get; set; }

        [DataMember(Name = "lastUpdatedOn")]
        public DateTime LastUpdatedOn { get; set; }

        [DataMember(Name = "gameState")]
        public GameState GameState { get; set; }

        [DataMember(IsRequired = true, Name = "isPostGameEdit")]
        public bool IsPostGameEdit { get; set; }

        [DataMember(IsRequired = false, Name = "applicationVersion")]
        public string ApplicationVersion { get; set; }

        /// <summary>
        /// The LocalGame constructor does not set this, so it stays false unless a caller assigns
        /// it.
        /// </summary>
        [DataMember(IsRequired = true, Name = "isGameSupported")]
        public bool IsGameSupported { get; set; }

        public ExistingGameViewModel()
        {
        }

        public ExistingGameViewModel(LocalGame game)
        {
            FixtureId = game.FixtureId;
            CompetitionName = game.CompetitionName;
            LastUpdatedOn = game.LastUpdatedAtUtc;
            // The scheduled date passes through ToUtcKind before it is exposed.
            ScheduledDate = game.ScheduledDate.ToUtcKind();
            Team1Name = game.TeamOneName;
            Team2Name = game.TeamTwoName;
            // The storage game state is converted to the hub model through ToHubModel.
            GameState = game.GameState.ToHubModel();
            IsPostGameEdit = game.IsPostGameEdit;
            // Maps the storage GameKind onto the hub GameKind; any value other than Manual or
            // Remote throws ArgumentOutOfRangeException, so construction fails for that game.
            GameKind = game.GameKind switch
            {
                Models.GameKind.Manual => QuadeTra.LiveStats.Hubs.Game.Models.GameKind.Manual,
                Models.GameKind.Remote => QuadeTra.LiveStats.Hubs.Game.Models.GameKind.Remote,
                _ => throw new ArgumentOutOfRangeException()
            };
            ApplicationVersion = game.ApplicationVersion;
        }
    }
}
