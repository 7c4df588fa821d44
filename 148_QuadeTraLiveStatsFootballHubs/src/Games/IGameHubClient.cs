/*
 * Declares the callbacks the game hub invokes on connected clients to push the live state of one
 * fixture. These cover setup data, phases and clocks, action containers, possession and ball
 * position, score, line-ups, delay messages, notifications and capture status. In every callback
 * the first two arguments are a Guid correlation id and a string fixture id, followed by the
 * changed values. Each callback returns a Task.
 */
using System;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.DelayMessages;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Formations;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Phases;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging;
using QuadeTra.LiveStats.Football.Shared.Notifications;
using QuadeTra.LiveStats.Hubs.Notifications.Models;
using ActionContainer = QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers.ActionContainer;
using QuadeTra.LiveStats.Football.ReportingService.DataContracts;

namespace QuadeTra.LiveStats.Football.Hubs.Games
{
    public interface IGameHubClient
    {
        Task OnStatisticiansUpdated(Guid correlationId, string fixtureId, Statistician[] statisticians);

        Task OnGeneralSetupInformationUpdated(Guid correlationId, string fixtureId, GameDetails gameDetails);

        Task OnPlayersInformationUpdated(Guid correlationId, string fixtureId, Player[] teamOnePlayers, Player[] teamTwoPlayers);

        Task OnTeamsUpdated(Guid correlationId, string fixtureId, Team teamOne, Team teamTwo);

        Task OnTeamFormationsUpdated(Guid correlationId, string fixtureId, TeamFormation teamOneFormation, TeamFormation teamTwoFormation);

        Task OnTeamOneAttackDirectionUpdated(Guid correlationId, string fixtureId, AttackDirection attackDirection);

        Task OnRulesUpdated(Guid correlationId, string fixtureId, Rules rules);

        Task OnOfficialsUpdated(Guid correlationId, string fixtureId, Official[] officials);

        /// <summary>
        /// The golden-goal time is nullable and travels in the same call as the state flag.
        /// </summary>
        Task OnGoldenGoalStateChanged(Guid correlationId, string fixtureId, bool isInGoldenGoalState, int? goldenGoalTimeMilliSeconds);
        
        Task OnPrintSettingsUpdated(Guid correlationId, string fixtureId, FixturePrintAndReportSettings fixtureAndReportsPrintSettings);

        Task OnGameStateChanged(Guid correlationId, string fixtureId, GameState gameState);

        Task OnCurrentPhaseKickOffTeamChanged(Guid correlationId, string fixtureId, TeamId teamId);

        Task OnGamePhaseChanged(Guid correlationId, string fixtureId, Phase phase, PhaseState state);

        Task OnGameClockAdjusted(Guid correlationId, string fixtureId, Clock adjustedClock);

        /// <summary>
        /// Injury time is sent as nullable milliseconds together with a flag saying whether it is
        /// confirmed.
        /// </summary>
        Task OnInjuryTimeUpdated(Guid correlationId, string fixtureId, int? newInjuryTimeMilliseconds, bool isInjuryTimeConfirmed);

        Task OnContainerAdded(Guid correlationId, string fixtureId, ActionContainer container);

        /// <summary>
        /// Unlike OnContainerAdded, this passes a RelativePosition along with the container.
        /// </summary>
        Task OnContainerInserted(Guid correlationId, string fixtureId, ActionContainer container, RelativePosition position);

        Task OnContainerUpdated(Guid correlationId, string fixtureId, ActionContainer container);

        Task OnContainersUpdated(Guid correlationId, string fixtureId, ActionContainer[] container);

        /// <summary>
        /// Removal sends only the container id, not the container.
        /// </summary>
        Task OnContainerRemoved(Guid correlationId, string fixtureId, int containerId);

        /// <summary>
        /// Moves are described by ids alone: a nullable container id to move after, the moved
        /// container ids, and a separate array of action ids.
        /// </summary>
        Task OnContainersMoved(Guid correlationId, string fixtureId, int? movedAfterContainerId, int[] movedContainerIds, int[] reorderActionIds);

        Task OnBallPossessionChanged(Guid correlationId, string fixtureId, TeamId teamInPossession);

        /// <summary>
        /// The parameter names differ from the other callbacks, but the first two arguments have
        /// the same types in the same order.
        /// </summary>
        Task OnBallLocationChanged(Guid eventContextCorrelationId, string eventContextFixtureId, Location ballLocation);

        Task OnDangerZoneChanged(Guid eventContextCorrelationId, string eventContextFixtureId, DangerZone dangerZone);

        Task OnScoreChanged(Guid correlationId, string fixtureId, Score score);

        /// <summary>
        /// Each call carries the whole on-pitch list for one team as integers, plus a nullable
        /// active goalkeeper.
        /// </summary>
        Task OnPlayersOnPitchChanged(Guid correlationId, string fixtureId, TeamId teamId, int[] playersOnPitch, int? activeGoalKeeper);

        Task OnTeamSubstitutionsChanged(Guid correlationId, string fixtureId, TeamId teamId, int substitutionsCompleted);

        Task OnGameMessageChanged(Guid correlationId, string fixtureId, GameDelayMessage gameDelayMessage);

        Task OnNotificationAdded(Guid correlationId, string fixtureId, Notification notification);

        Task OnStatsCaptureStatusChanged(Guid correlationId, string fixtureId, StatsCaptureStatus statsCaptureStatus);

        Task OnActionRiskStatusChanged(Guid correlationId, string fixtureId, ActionRiskStatus actionRiskStatus);

        Task OnPenaltyShootoutPlayersConfirmChanged(Guid correlationId, string fixtureId, bool isConfirmed);
    }
}
