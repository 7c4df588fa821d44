/*
 * Turns match events into user-facing notifications. The constructor subscribes five handlers to
 * the match events handler, and Dispose removes the same five. A service that is never disposed
 * keeps receiving events and stays reachable through those events. Each handler fetches the
 * fixture's game ruleset and does nothing unless a ruleset flag allows it. It then builds a
 * localized title and message from resources, wraps them in a game notification tagged with the
 * fixture id, and passes it to the hub client notifier.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.TimeOut;
using QuadeTra.LiveStats.Basketball.Hubs.Match.StateChangeNotifications;
using QuadeTra.LiveStats.Basketball.Hubs.Properties;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Hubs.Notifications.Interfaces;
using QuadeTra.LiveStats.Hubs.Notifications.Models;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.Services
{
    public sealed class MatchNotificationService : IDisposable
    {
        private readonly INotificationHubClientNotifier _notificationHubClientNotifier;
        /// <summary>
        /// This is the source of the five events subscribed in the constructor; Dispose must detach
        /// from this same instance.
        /// </summary>
        private readonly IMatchEventsHandler _matchEventsHandler;
        private readonly IGameRulesetProvider _gameRulesetProvider;
        /// <summary>
        /// Used to look up team scoreboards, which supply the short name and team foul count used
        /// in messages.
        /// </summary>
        private readonly IMatchAggregator _matchAggregator;

        public MatchNotificationService(INotificationHubClientNotifier notificationHubClientNotifier, IMatchEventsHandler matchEventsHandler, IGameRulesetProvider gameRulesetProvider, IMatchAggregator matchAggregator)
        {
            _notificationHubClientNotifier = notificationHubClientNotifier;
            _matchEventsHandler = matchEventsHandler;
            _gameRulesetProvider = gameRulesetProvider;
            _matchAggregator = matchAggregator;

            // Handlers are attached here and detached only in Dispose, so two services built on
            // one handler each send every notification.
            _matchEventsHandler.PlayerEjected += OnPlayerEjected;
            _matchEventsHandler.TeamMemberDisqualified += OnTeamMemberDisqualified;
            _matchEventsHandler.LastFoulBeforeBonusReached += OnLastFoulBeforeBonusReached;
            _matchEventsHandler.LastTimeoutReached += OnLastTimeoutReached;
            _matchEventsHandler.FinalTwoMinutesAdjustment += OnFinalTwoMinutesAdjustment;
        }

        /// <summary>
        /// Sends a warning when a player or coach is ejected, but only if the ruleset asks for foul
        /// limit warnings.
        /// </summary>
        private void OnPlayerEjected(object sender, PlayerEjectedEventArgs e)
        {
            // The ruleset is fetched per event by fixture id, so each fixture's own configuration
            // decides whether anything is sent.
            var ruleset = _gameRulesetProvider.GetGameRuleset(e.FixtureId);
            if (ruleset.Foul.Configuration.ShouldDisplayFoulsLimitWarning)
            {
                // Five ejection types get the disqualified title; every other type, including
                // MaxFoulCount and FlagrantTwo, gets the fouled-out title.
                var title = e.Type switch
                {
                    EjectionType.TechnicalMaxCount => Resources.Notification_Title_Match_PlayerIsDisqualified,
                    EjectionType.UnsportsmanlikeMaxCount => Resources.Notification_Title_Match_PlayerIsDisqualified,
                    EjectionType.OneTechnicalAndOneUnsportsmanlike => Resources.Notification_Title_Match_PlayerIsDisqualified,
                    EjectionType.Disqualified => Resources.Notification_Title_Match_PlayerIsDisqualified,
                    EjectionType.Fighting => Resources.Notification_Title_Match_PlayerIsDisqualified,
                    _ => Resources.Notification_Title_Match_PlayerFouledOut
                };

                // Unlike the title switch, this one has no fallback text. A type not listed throws
                // ArgumentOutOfRangeException inside the event handler, and the exception reaches
                // whoever raised PlayerEjected. TechnicalCategory1MaxCount reuses the
                // TechnicalMaxCount text.
                var message = e.Type switch
                {
                    EjectionType.TechnicalMaxCount => Resources.Player_Fouled_Out_TechnicalMaxCount,
                    EjectionType.UnsportsmanlikeMaxCount => Resources.Player_Fouled_Out_UnsportsmanlikeMaxCount,
                    EjectionType.OneTechnicalAndOneUnsportsmanlike => Resources.Player_Fouled_Out_OneTechnicalAndOneUnsportsmanlike,
                    EjectionType.Disqualified => Resources.Player_Fouled_Out_Disqualified,
                    EjectionType.MaxFoulCount => Resources.Player_Fouled_Out_MaxFoulCount,
                    EjectionType.TwoPlayerTechnical => Resources.Player_Fouled_Out_2PlayerTechnical,
                    EjectionType.OneAAndTwoBRule => Resources.Player_Fouled_Out_1AAnd2BRule,
                    EjectionType.ThreeBRule => Resources.Player_Fouled_Out_3BRule,
                    EjectionType.TwoARule => Resources.Player_Fouled_Out_2ARule,
                    EjectionType.FlagrantTwo => Resources.Player_Fouled_Out_Flagrant2,
                    EjectionType.Fighting => Resources.Player_Fouled_Out_Fighting,
                    EjectionType.BenchTechnicalMaxCount => Resources.Coach_Fouled_Out_BenchTechnicalMaxCount,
                    EjectionType.CoachTechnicalMaxCount => Resources.Coach_Fouled_Out_CoachTechnicalMaxCount,
                    EjectionType.TwoBOneCRule => Resources.Coach_Fouled_Out_2B1CTechnicals,
                    EjectionType.PlayerAsCoachDisqualification => Resources.Player_Fouled_Out_PlayerAsCoach,
                    EjectionType.TechnicalCategory1MaxCount => Resources.Player_Fouled_Out_TechnicalMaxCount,
                    EjectionType.FlagrantMaxCount => Resources.Player_Fouled_Out_FlagrantMaxCount,
                    EjectionType.OneTechnicalCategory1AndOneFlagrant => Resources.Player_Fouled_Out_TechnicalCat1AndFlagrantMaxCount,
                    EjectionType.FlagrantAndTechnical => Resources.Player_Fouled_Out_FlagrantAndTechnical, 
                    _ => throw new ArgumentOutOfRangeException(nameof(e.Type), e.Type, null)
                };

                // string.Format supplies the shirt number as argument 0 and the full name as
                // argument 1 to the chosen resource text.
                message = string.Format(message, e.Player.ShirtNumber, e.Player.FullName);

                // Ejections are raised as warnings, while bonus, timeout and final-two-minutes
                // notices are information.
                var notification = Notification.Game(NotificationType.Warning, message, e.FixtureId, title);

                _notificationHubClientNotifier.NotifyNotificationCreated(notification);
            }
        }

        /// <summary>
        /// Warns about a disqualified coach, assistant coach or delegation member when the ruleset
        /// enables that warning.
        /// </summary>
        private void OnTeamMemberDisqualified(object sender, TeamMemberDisqualifiedEventArgs e)
        {
            var ruleset = _gameRulesetProvider.GetGameRuleset(e.FixtureId);
            if (ruleset.Foul.Configuration.ShouldDisplayDisqualifiedTeamMemberWarning)
            {
                var title = Resources.Notification_Title_Match_TeamMemberIsDisqualified;

                // The team may be missing. In that case teamName is null, and string.Format
                // inserts it as an empty string instead of failing.
                var teamName = _matchAggregator.GetTeam(e.FixtureId, e.TeamMember.TeamId)?.Scoreboard.ShortName;

                // A player acting as coach gets the head coach message; any other member type
                // throws.
                var message = e.TeamMember.Type switch
                {
                    TeamMemberTypeDto.Coach  => Resources.Notification_Match_HeadCoachIsDisqualified,
                    TeamMemberTypeDto.AssistantCoach  => Resources.Notification_Match_AssistantCoachIsDisqualified,
                    TeamMemberTypeDto.AccompanyingDelegationMember  => Resources.Notification_Match_AccompanyingDelegationMemberIsDisqualified,
                    TeamMemberTypeDto.PlayerAsCoach => Resources.Notification_Match_HeadCoachIsDisqualified,
                    _ => throw new ArgumentOutOfRangeException(nameof(e.TeamMember.Type), e.TeamMember.Type, null)
                };

                message = string.Format(message, teamName);

                // Disqualification notices use the same warning level as ejections.
                var notification = Notification.Game(NotificationType.Warning, message, e.FixtureId, title);

                _notificationHubClientNotifier.NotifyNotificationCreated(notification);
            }
        }

        /// <summary>
        /// Announces that a team has reached the last foul before the bonus. The scoreboard's short
        /// name and TeamFoulsCount are passed as format arguments 0 and 1.
        /// </summary>
        private void OnLastFoulBeforeBonusReached(object sender, LastFoulBeforeBonusReachedArgs e)
        {
            var ruleset = _gameRulesetProvider.GetGameRuleset(e.FixtureId);
            if (ruleset.Foul.Configuration.ShouldDisplayTeamBonusNotification)
            {
                var title = Resources.Notification_Title_Match_TeamBeforeBonus;

                var team = _matchAggregator.GetTeam(e.FixtureId, e.Team)?.Scoreboard;
                // Unlike the disqualification handler, a missing team here drops the notification
                // instead of formatting a blank name.
                if (team is null) return;

                var message = string.Format(Resources.Notification_Match_Team_0_HasCommitted_1_TeamFouls, team.ShortName, team.TeamFoulsCount);

                var notification = Notification.Game(NotificationType.Information, message, e.FixtureId, title);

                _notificationHubClientNotifier.NotifyNotificationCreated(notification);
            }
        }

        /// <summary>
        /// Reports a team's last timeout, gated by the ruleset's timeout notification flag.
        /// </summary>
        private void OnLastTimeoutReached(object sender, LastTimeoutReachedArgs e)
        {
            var ruleset = _gameRulesetProvider.GetGameRuleset(e.FixtureId);
            if (ruleset.Game.Configuration.AreTimeoutNotificationsEnabled)
            {
                var title = Resources.Notification_Title_Match_LastTimeout;

                var team = _matchAggregator.GetTeam(e.FixtureId, e.Team)?.Scoreboard;
                if (team is null) return;

                // Only full and short timeouts have a message; any other subtype yields null, and
                // the method returns without notifying.
                var message = e.TimeoutType switch
                {
                    TimeOutSubtype.Full => string.Format(Resources.Notification_Match_Team_0_HasUsedLastFullTimeout, team.ShortName),
                    TimeOutSubtype.Short => string.Format(Resources.Notification_Match_Team_0_HasUsedLastShortTimeout, team.ShortName),
                    _ => null
                };

                if (message is null) return;

                var notification = Notification.Game(NotificationType.Information, message, e.FixtureId, title);

                _notificationHubClientNotifier.NotifyNotificationCreated(notification);
            }
        }

        /// <summary>
        /// Sends a fixed, unformatted notice about the final two minutes adjustment. It is gated by
        /// the same flag that controls last-timeout notices.
        /// </summary>
        private void OnFinalTwoMinutesAdjustment(object sender, FinalTwoMinutesAdjustmentArgs e)
        {
            var ruleset = _gameRulesetProvider.GetGameRuleset(e.FixtureId);
            if (ruleset.Game.Configuration.AreTimeoutNotificationsEnabled)
            {
                var title = Resources.Notification_Title_Match_FinalTwoMinutesAdjustment;
                var message = Resources.Notification_Match_FinalTwoMinutesAdjustment;

                var notification = Notification.Game(NotificationType.Information, message, e.FixtureId, title);

                _notificationHubClientNotifier.NotifyNotificationCreated(notification);
            }
        }

        /// <summary>
        /// Detaches exactly the handlers the constructor attached, after which the service sends no
        /// further notifications. The injected dependencies are not disposed.
        /// </summary>
        public void Dispose()
        {
            _matchEventsHandler.PlayerEjected -= OnPlayerEjected;
            _matchEventsHandler.TeamMemberDisqualified -= OnTeamMemberDisqualified;
            _matchEventsHandler.LastFoulBeforeBonusReached -= OnLastFoulBeforeBonusReached;
            _matchEventsHandler.LastTimeoutReached -= OnLastTimeoutReached;
            _matchEventsHandler.FinalTwoMinutesAdjustment -= OnFinalTwoMinutesAdjustment;
        }
    }
}
