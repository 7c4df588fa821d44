/*
 * Notification sink for changes in a live match: scheduling, spectators, state, messages, the
 * action log, scoreboards, clock, players, shot markers and score status each get a Raise method
 * carrying the new value.
 */
using System;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.GameMessages;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match
{
    public interface IMatchValueEvents
    {
        void RaiseMatchScheduledDateChanged(DateTime scheduledDate);
        void RaiseMatchSpectatorsCountChanged(int spectatorsCount);
        void RaiseMatchStateChanged(MatchStateDto state);
        /// <summary>
        /// Spelled Rise, not Raise; implementers and callers must use this exact name.
        /// </summary>
        void RiseMatchMessageChanged(GameMessageViewModel message);
        void RaiseActionAdded(ActionContainerViewModel action);
        /// <summary>
        /// Unlike RaiseActionAdded, also carries a RelativePosition alongside the action.
        /// </summary>
        void RaiseActionInserted(ActionContainerViewModel action, RelativePosition position);
        void RaiseActionUpdated(ActionContainerViewModel action);
        void RaiseActionRemoved(ActionContainerViewModel action);
        /// <summary>
        /// Takes both teams' scoreboards in one call, so a single notification covers both sides.
        /// </summary>
        void RaiseScoreBoardsChanged(TeamScoreboardViewModel team1ScoreboardViewModel, TeamScoreboardViewModel team2ScoreboardViewModel);
        void RaiseClockChanged(GameTimeViewModel clockValue);
        /// <summary>
        /// Sends the whole player array for the one team given by TeamIdDto.
        /// </summary>
        void RaisePlayersUpdated(TeamIdDto team, PlayerViewModel[] players);
        void RaiseShotMarkersForCurrentPeriodUpdated(ShotMarkerViewModel[] markers);
        void RaiseAndOneModelUpdated(AndOneSituationModel model);
        void RaiseScoreStatusChanged(ScoreStatusDto status);
        void RaiseContainersShouldBeMoved(ContainerReorderInfoModel model);
    }
}
