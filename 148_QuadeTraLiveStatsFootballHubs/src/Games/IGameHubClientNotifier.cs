/*
 * Declares 32 server-side notifications raised as a game changes, matching the 32 IGameHubClient
 * callbacks subject by subject. Unlike those callbacks, these methods return void, and all but one
 * take only the changed values, without a correlation id or fixture id. Players arrive as
 * IEnumerable here, whereas the client callback takes Player arrays.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.DelayMessages;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Formations;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Phases;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging;
using QuadeTra.LiveStats.Football.Shared.Notifications;
using QuadeTra.LiveStats.Hubs.Notifications.Models;
using QuadeTra.LiveStats.Football.ReportingService.DataContracts;

namespace QuadeTra.LiveStats.Football.Hubs.Games
{
    public interface IGameHubClientNotifier
    {
        void NotifyStatisticiansUpdated(Statistician[] statisticians);

        void NotifyGameDetailsUpdated(GameDetails gameDetails);

        void NotifyTeamsUpdated(Team teamOne, Team teamTwo);

        /// <summary>
        /// The matching client callback, OnPlayersInformationUpdated, takes arrays rather than
        /// sequences.
        /// </summary>
        void NotifyPlayersInformationUpdated(IEnumerable<Player> updatedTeamOnePlayers, IEnumerable<Player> updatedTeamTwoPlayers);

        void NotifyTeamFormationsUpdated(TeamFormation teamOneFormation, TeamFormation teamTwoFormation);

        void NotifyTeamOneAttackDirectionUpdated(AttackDirection attackDirection);

        void NotifyRulesUpdated(Rules updatedRules);

        void NotifyOfficialsUpdated(Official[] officials);

        void NotifyGoldenGoalStateChanged(bool isInGoldenGoalState, int? goldenGoalTimeMilliSeconds);
        
        /// <summary>
        /// This is the only method that takes a correlation id and fixture id explicitly. Guid is
        /// fully qualified because System is not imported in this file.
        /// </summary>
        void NotifyPrintSettingsUpdated(System.Guid correlationId, string fixtureId, FixturePrintAndReportSettings settings);

        void NotifyGameStateChanged(GameState gameState);

        void NotifyCurrentPhaseKickOffTeamChanged(TeamId kickOffTeamChosen);

        void NotifyGamePhaseChanged(Phase phase, PhaseState state);

        /// <summary>
        /// ActionContainer here comes from the imported ActionLogging.Containers namespace, not
        /// from the Models.Containers type the client callbacks receive.
        /// </summary>
        void NotifyContainerAdded(ActionContainer container);

        void NotifyContainerInserted(ActionContainer container, RelativePosition position);

        void NotifyContainerUpdated(ActionContainer container);

        void NotifyContainersUpdated(ActionContainer[] containers);

        void NotifyContainerRemoved(int containerId);

        void NotifyContainersMoved(int? movedAfterContainerId, int[] movedContainerIds, int[] reorderActionIds);

        void NotifyClockAdjusted(Clock adjustedClock);

        void NotifyInjuryTimeUpdated(int? newInjuryTimeMilliseconds, bool isInjuryTimeConfirmed);

        void NotifyBallPossessionChanged(TeamId teamInPossession);

        void NotifyBallLocationChanged(Location ballLocation);

        void NotifyDangerZoneChanged(DangerZone dangerZone);

        /// <summary>
        /// The singular name differs from the client's OnPlayersOnPitchChanged, but the arguments
        /// match.
        /// </summary>
        void NotifyPlayerOnPitchChanged(TeamId teamId, int[] playersOnPitch, int? activeGoalKeeper);

        void NotifyScoreChanged(Score score);

        void NotifyTeamSubstitutionsChanged(TeamId teamId, int substitutionsCompleted);

        void NotifyGameMessageChanged(GameDelayMessage newGameDelayMessage);

        void NotifyNotificationAdded(Notification notification);

        void NotifyStatsCaptureStatusChanged(StatsCaptureStatus statsCaptureStatus);

        void NotifyActionRiskStatusChanged(ActionRiskStatus actionRiskStatus);

        void NotifyPenaltyShootoutPlayersConfirmChanged(bool isConfirmed);
    }
}
