/*
 * Declares the callbacks pushed to a match client when something changes. They cover the action
 * log's containers, the game clock, both scoreboards, per-team player data, scheduled date,
 * spectator count and match state, the match message, power supply, shot markers, the and-one
 * situation, score status and container reordering. Every callback takes a correlationId string as
 * its first argument.
 */
using System;

using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.GameMessages;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match
{
    public interface IMatchHubClient
    {
        void OnGameActionContainerAdded(
            string correlationId,
            ActionContainerViewModel actionContainer);

        void OnGameActionContainerUpdated(
            string correlationId,
            ActionContainerViewModel actionContainer);

        /// <summary>
        /// Only this container callback also carries a RelativePosition, alongside the view model.
        /// </summary>
        void OnGameActionContainerInserted(
            string correlationId,
            ActionContainerViewModel actionContainer,
            RelativePosition position);

        /// <summary>
        /// Removal sends only the container's integer id, not its view model, so clients must find
        /// the entry by that id.
        /// </summary>
        void OnGameActionContainerRemoved(string correlationId, int actionContainerId);

        void OnGameClockUpdated(
            string correlationId,
            GameTimeViewModel clock);

        /// <summary>
        /// Both team scoreboards arrive together in one call, team 1 first.
        /// </summary>
        void OnScoreboardsUpdated(
            string correlationId,
            TeamScoreboardViewModel team1Scoreboard,
            TeamScoreboardViewModel team2Scoreboard);

        /// <summary>
        /// Player updates go one team at a time, and the TeamIdDto says which team the array
        /// belongs to.
        /// </summary>
        void OnPlayersInformationUpdated(
            string correlationId,
            TeamIdDto team,
            PlayerViewModel[] players);

        void OnMatchScheduledDateChanged(string correlationId, DateTime scheduledDate);

        void OnMatchSpectatorsCountChanged(string correlationId, int spectatorsCount);

        void OnMatchStateChanged(string correlationId, MatchStateDto state);

        void OnMatchMessageChanged(string correlationId, GameMessageViewModel message);

        void OnPowerSupplyChanged(string correlationId, PowerSupplyStatusViewModel powerSupply);

        void OnShotMarkersUpdated(string correlationId, ShotMarkerViewModel[] markers);

        void OnAndOneSituationChanged(string correlationId, AndOneSituationModel model);

        void OnScoreStatusChanged(string correlationId, ScoreStatusDto status);

        void OnContainersReorderRequest(string correlationId, ContainerReorderInfoModel model);
    }
}
