/*
 * Pushes changes in a live football game to connected SignalR clients through a typed hub context.
 * Each Notify method wraps one IGameHubClient call in a callback and passes it to NotifyClients,
 * which checks the current EventContext and then hands the callback to the base CallOnClients. The
 * callback sends the correlation id and fixture id of the event being handled. A caller must open
 * a context with CreateEventContext before sending and dispose it afterwards. Only one context can
 * be open at a time, and while it marks the game as rebootstrapping, notifications are dropped
 * rather than sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Configuration.FixtureConfiguration;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.DelayMessages;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Formations;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Phases;
using QuadeTra.LiveStats.Football.ReportingService.DataContracts;
using QuadeTra.LiveStats.Football.Shared.Notifications;
using QuadeTra.LiveStats.Hubs.Notifications.Models;
using QuadeTra.LiveStats.Hubs;
using Microsoft.AspNetCore.SignalR;
using Location = QuadeTra.LiveStats.Football.Hubs.Games.Models.Location;

namespace QuadeTra.LiveStats.Football.Hubs.Games
{
    /// <summary>
    /// Most members follow one pattern: forward the arguments, sometimes converted to client
    /// models, together with the current event's ids. NotifyPrintSettingsUpdated is the only one
    /// that takes its ids as arguments.
    /// </summary>
    public class GameHubBroadcaster : HubBroadcaster<GameHub, IGameHubClient>, IGameHubClientNotifier
    {
        /// <summary>
        /// Set by the EventContext constructor and cleared by its Dispose, so it is non-null only
        /// while an event is being handled. Every notification except print settings throws while
        /// it is null.
        /// </summary>
        private EventContext eventContext;
        private readonly FixtureConfiguration fixtureConfiguration;

        public GameHubBroadcaster(IHubContext<GameHub, IGameHubClient> context, FixtureConfiguration fixtureConfiguration) : base(context)
        {
            this.fixtureConfiguration = fixtureConfiguration;
        }

        /// <summary>
        /// Returned as IDisposable so the caller can wrap event handling in a using block. The new
        /// context registers itself on this broadcaster as it is built. It throws if a context is
        /// already open or if the event is null.
        /// </summary>
        public IDisposable CreateEventContext(Event @event, bool isGameRebootstrapping)
        {
            return new EventContext(@event, isGameRebootstrapping, this);
        }

        public void NotifyStatisticiansUpdated(Statistician[] statisticians)
        {
            // The lambda reads eventContext when the callback runs, not when it is built. The ids
            // therefore come from whatever context is registered at that moment.
            NotifyClients(
                client => client.OnStatisticiansUpdated(
                    eventContext.CorrelationId,
                    eventContext.FixtureId,
                    statisticians));
        }

        public void NotifyGameDetailsUpdated(GameDetails gameDetails)
        {
            NotifyClients(
                client => client.OnGeneralSetupInformationUpdated(
                    eventContext.CorrelationId,
                    eventContext.FixtureId,
                    gameDetails));
        }

        public void NotifyPlayersInformationUpdated(
            IEnumerable<Player> updatedTeamOnePlayers,
            IEnumerable<Player> updatedTeamTwoPlayers)
        {
            // ToArray runs inside the callback, so the player sequences are enumerated each time
            // the callback is invoked, not once when the method is called.
            NotifyClients(
                client => client.OnPlayersInformationUpdated(
                    eventContext.CorrelationId,
                    eventContext.FixtureId,
                    updatedTeamOnePlayers.ToArray(),
                    updatedTeamTwoPlayers.ToArray()));
        }

        public void NotifyTeamFormationsUpdated(TeamFormation teamOneFormation, TeamFormation teamTwoFormation)
        {
            NotifyClients(
                client => client.OnTeamFormationsUpdated(
                    eventContext.CorrelationId,
                    eventContext.FixtureId,
                    teamOneFormation,
                    teamTwoFormation));
        }

        public void NotifyTeamOneAttackDirectionUpdated(AttackDirection attackDirection)
        {
            NotifyClients(
                client => client.OnTeamOneAttackDirectionUpdated(
                    eventContext.CorrelationId,
                    eventContext.FixtureId,
                    attackDirection));
        }

        public void NotifyRulesUpdated(Rules updatedRules)
        {
            NotifyClients(client => client.OnRulesUpdated(eventContext.CorrelationId, eventContext.FixtureId, updatedRules));
        }

        public void NotifyOfficialsUpdated(Official[] officials)
        {
            // Before sending, the officials array passes through AppendMissingOfficials with the
            // injected fixture configuration. This is the only member that reads that field.
            NotifyClients(client => client.OnOfficialsUpdated(eventContext.CorrelationId, eventContext.FixtureId, officials.AppendMissingOfficials(fixtureConfiguration)));
        }

        public void NotifyGoldenGoalStateChanged(bool isInGoldenGoalState, int? goldenGoalTimeMilliSeconds)
        {
            NotifyClients(client => client.OnGoldenGoalStateChanged(eventContext.CorrelationId, eventContext.FixtureId, isInGoldenGoalState, goldenGoalTimeMilliSeconds));
        }

        public void NotifyTeamsUpdated(Team teamOne, Team teamTwo)
        {
            // Each team is sent through CopyAndAppendMissingStaff inside the callback, so what
            // clients receive is that method's result rather than the teams as passed in.
            NotifyClients(client => client.OnTeamsUpdated(eventContext.CorrelationId, eventContext.FixtureId, teamOne.CopyAndAppendMissingStaff(), teamTwo.CopyAndAppendMissingStaff()));
        }

        public void NotifyPrintSettingsUpdated(Guid correlationId, string fixtureId, FixturePrintAndReportSettings settings)
        {
            // Passing requireContext false skips both checks. These settings can go out with no
            // context open, and even while a game is rebootstrapping, using the ids the caller
            // supplies.
            NotifyClients(client => client.OnPrintSettingsUpdated(correlationId, fixtureId, settings), requireContext: false);
        }

        public void NotifyGameStateChanged(GameState gameState)
        {
            NotifyClients(client => client.OnGameStateChanged(eventContext.CorrelationId, eventContext.FixtureId, gameState));
        }

        public void NotifyCurrentPhaseKickOffTeamChanged(TeamId kickOffTeamChosen)
        {
            NotifyClients(client => client.OnCurrentPhaseKickOffTeamChanged(eventContext.CorrelationId, eventContext.FixtureId, kickOffTeamChosen));
        }

        public void NotifyGamePhaseChanged(Phase phase, PhaseState state)
        {
            NotifyClients(client => client.OnGamePhaseChanged(eventContext.CorrelationId, eventContext.FixtureId, phase, state));
        }

        public void NotifyContainerAdded(ActionLogging.Containers.ActionContainer container)
        {
            // The action-logging container is converted with ToModel inside the callback, so
            // clients receive the model form and never the container itself.
            NotifyClients(client => client.OnContainerAdded(eventContext.CorrelationId, eventContext.FixtureId, container.ToModel()));
        }

        public void NotifyContainerInserted(ActionLogging.Containers.ActionContainer container, RelativePosition position)
        {
            NotifyClients(client => client.OnContainerInserted(eventContext.CorrelationId, eventContext.FixtureId, container.ToModel(), position));
        }

        public void NotifyContainerUpdated(ActionLogging.Containers.ActionContainer container)
        {
            NotifyClients(client => client.OnContainerUpdated(eventContext.CorrelationId, eventContext.FixtureId, container.ToModel()));
        }
        
        public void NotifyContainersUpdated(ActionLogging.Containers.ActionContainer[] containers)
        {
            // Each container in the array is converted with ToModel in order, giving one model
            // array of the same length as the input.
            NotifyClients(client => client.OnContainersUpdated(
                eventContext.CorrelationId,
                eventContext.FixtureId,
                containers.Select(c => c.ToModel()).ToArray()));
        }

        public void NotifyContainerRemoved(int containerId)
        {
            NotifyClients(client => client.OnContainerRemoved(eventContext.CorrelationId, eventContext.FixtureId, containerId));
        }

        /// <summary>
        /// A null movedAfterContainerId is forwarded unchanged, leaving its meaning to the client.
        /// The two id arrays are also forwarded as given.
        /// </summary>
        public void NotifyContainersMoved(int? movedAfterContainerId, int[] movedContainerIds, int[] reorderActionIds)
        {
            NotifyClients(client => client.OnContainersMoved(eventContext.CorrelationId, eventContext.FixtureId,
                movedAfterContainerId, movedContainerIds, reorderActionIds));
        }

        public void NotifyClockAdjusted(Clock adjustedClock)
        {
            NotifyClients(client => client.OnGameClockAdjusted(eventContext.CorrelationId, eventContext.FixtureId, adjustedClock));
        }

        /// <summary>
        /// The injury time is nullable and sent as is, together with the flag saying whether it is
        /// confirmed.
        /// </summary>
        public void NotifyInjuryTimeUpdated(int? newInjuryTimeMilliseconds, bool isInjuryTimeConfirmed)
        {
            NotifyClients(client => client.OnInjuryTimeUpdated(eventContext.CorrelationId, eventContext.FixtureId, newInjuryTimeMilliseconds, isInjuryTimeConfirmed));
        }

        public void NotifyBallPossessionChanged(TeamId teamInPossession)
        {
            NotifyClients(client => client.OnBallPossessionChanged(eventContext.CorrelationId, eventContext.FixtureId, teamInPossession));
        }

        public void NotifyBallLocationChanged(Location ballLocation)
        {
            NotifyClients(client => client.OnBallLocationChanged(eventContext.CorrelationId, eventContext.FixtureId, ballLocation));
        }

        public void NotifyDangerZoneChanged(DangerZone dangerZone)
        {
            NotifyClients(client => client.OnDangerZoneChanged(eventContext.CorrelationId, eventContext.FixtureId, dangerZone));
        }

        public void NotifyScoreChanged(Score score)
        {
            NotifyClients(client => client.OnScoreChanged(eventContext.CorrelationId, eventContext.FixtureId, score));
        }

        public void NotifyTeamSubstitutionsChanged(TeamId teamId, int substitutionsCompleted)
        {
            NotifyClients(client => client.OnTeamSubstitutionsChanged(eventContext.CorrelationId, eventContext.FixtureId, teamId, substitutionsCompleted));
        }

        public void NotifyGameMessageChanged(GameDelayMessage newGameDelayMessage)
        {
            NotifyClients(client => client.OnGameMessageChanged(eventContext.CorrelationId, eventContext.FixtureId, newGameDelayMessage));
        }

        public void NotifyNotificationAdded(Notification notification)
        {
            NotifyClients(client => client.OnNotificationAdded(eventContext.CorrelationId, eventContext.FixtureId, notification));
        }

        public void NotifyPlayerOnPitchChanged(TeamId teamId, int[] playersOnPitch, int? activeGoalKeeper)
        {
            NotifyClients(client => client.OnPlayersOnPitchChanged(eventContext.CorrelationId, eventContext.FixtureId, teamId, playersOnPitch, activeGoalKeeper));
        }

        public void NotifyStatsCaptureStatusChanged(StatsCaptureStatus statsCaptureStatus)
        {
            NotifyClients(client => client.OnStatsCaptureStatusChanged(eventContext.CorrelationId, eventContext.FixtureId, statsCaptureStatus));
        }

        public void NotifyActionRiskStatusChanged(ActionRiskStatus actionRiskStatus)
        {
            NotifyClients(client => client.OnActionRiskStatusChanged(eventContext.CorrelationId, eventContext.FixtureId, actionRiskStatus));
        }

        public void NotifyPenaltyShootoutPlayersConfirmChanged(bool isConfirmed)
        {
            NotifyClients(client => client.OnPenaltyShootoutPlayersConfirmChanged(eventContext.CorrelationId, eventContext.FixtureId, isConfirmed));
        }

        /// <summary>
        /// This is the overload used by every notification tied to an event, so the context rules
        /// in the next method always apply to them.
        /// </summary>
        private void NotifyClients(Func<IGameHubClient, Task> notification)
        {
            NotifyClients(notification, requireContext: true);
        }

        private void NotifyClients(Func<IGameHubClient, Task> notification, bool requireContext)
        {
            // Fails loudly rather than sending ids from no event. For example, calling
            // NotifyScoreChanged outside a using block for CreateEventContext throws here.
            if (requireContext && eventContext == null)
            {
                throw new InvalidOperationException("Event context must be set prior to publishing notifications to UI.");
            }

            // Evaluation stops at requireContext when it is false. When it is true, the previous
            // check has already shown that eventContext is non-null, so reading
            // IsGameRebootstrapping cannot fail.
            if (requireContext && eventContext.IsGameRebootstrapping)
            {
                // Block UI notifications during bootstrap.
                return;
            }
            
            // Sending is delegated to the base broadcaster, which receives the callback unchanged.
            CallOnClients(notification);
        }

        /// <summary>
        /// Holds the fixture id, the correlation id and the rebootstrap flag of one event for as
        /// long as that event is handled. It acts as the broadcaster's single slot of shared state
        /// for that event.
        /// </summary>
        private class EventContext : IDisposable
        {
            private readonly GameHubBroadcaster _broadcaster;

            public EventContext(Event @event, bool isGameRebootstrapping, GameHubBroadcaster broadcaster)
            {
                // Both guards run before anything is assigned or registered. A null argument
                // therefore leaves the broadcaster's current context as it was.
                Guard.ArgumentNotNull(broadcaster, nameof(broadcaster));
                Guard.ArgumentNotNull(@event, nameof(@event));
                // This prevents nesting. For example, if event A holds the context and handling it
                // starts event B, creating B's context throws here. A's context stays registered
                // until A's context is disposed.
                if (broadcaster.eventContext != null)
                {
                    throw new InvalidOperationException("Event context is already initialized. Cannot nest event context sessions.");
                }

                _broadcaster = broadcaster;
                this.FixtureId = @event.FixtureId;
                // Requires the event to have non-null Metadata; otherwise this throws before the
                // context is registered on the broadcaster.
                this.CorrelationId = @event.Metadata.CorrelationId;
                this.IsGameRebootstrapping = isGameRebootstrapping;
                // Registered only once built, so a context that fails to build leaves none behind.
                _broadcaster.eventContext = this;
            }

            /// <summary>
            /// This and CorrelationId are copied from the event once at construction, so later
            /// changes to the event do not affect notifications sent under this context.
            /// </summary>
            public string FixtureId { get; }
            public Guid CorrelationId { get; }

            /// <summary>
            /// When true, NotifyClients returns early for every notification that requires a
            /// context.
            /// </summary>
            public bool IsGameRebootstrapping { get; }

            public void Dispose()
            {
                // Clears the broadcaster's slot so that a new context can be created. Until one
                // is, notifications that require a context throw again.
                _broadcaster.eventContext = null;
            }
        }
    }
}
