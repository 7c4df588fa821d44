/*
 * Exposes standard .NET events, each with its own EventArgs type, covering match changes: action
 * containers added, updated, inserted, removed or reordered, scoreboards, the clock, players, team
 * members, state, messages, shot markers, configuration, ejections, disqualifications, comments,
 * foul edits and several threshold notices. Most events have a callback of matching name on
 * IMatchHubClient, such as GameActionAdded and OnGameActionContainerAdded. PlayerEjected,
 * TeamMemberDisqualified, LastTimeoutReached and FinalTwoMinutesAdjustment have no such
 * counterpart.
 */
using QuadeTra.LiveStats.Basketball.Hubs.Match.StateChangeNotifications;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match;

/// <summary>
/// Each event is a multicast delegate, so its handlers run in subscription order on the raising
/// thread, and a handler that throws stops the handlers after it from running.
/// </summary>
public interface IMatchEventsHandler
{
    event EventHandler<ActionContainerAddedEventArgs> GameActionAdded;

    event EventHandler<ActionContainerUpdatedEventArgs> GameActionUpdated;

    /// <summary>
    /// GameActionsUpdated carries several containers at once through its plural EventArgs type,
    /// while GameActionUpdated carries one.
    /// </summary>
    event EventHandler<ActionContainersUpdatedEventArgs> GameActionsUpdated;

    event EventHandler<ActionContainerInsertedEventArgs> GameActionInserted;

    event EventHandler<ActionContainerRemovedEventArgs> GameActionRemoved;

    event EventHandler<ScoreBoardsUpdatedEventArgs> ScoreBoardsUpdated;

    event EventHandler<GameClockUpdatedEventArgs> GameClockUpdated;

    event EventHandler<PlayersUpdatedEventArgs> PlayersUpdated;

    event EventHandler<TeamMembersUpdatedEventArgs> TeamMembersUpdated;

    event EventHandler<MatchStateChangedEventArgs> MatchStateChanged;

    event EventHandler<GameMessageChangedEventArgs> GameMessageChanged;

    event EventHandler<CurentPeriodShotMarkersUpdatedEventArgs> ShotMarkersForCurrentPeriodUpdated;

    event EventHandler<AndOneSituationChangedEventArgs> AndOneSituationChanged;

    event EventHandler<ScoreStatusChangedEventArgs> ScoreStatusChanged;

    event EventHandler<MatchSheduledDateChangedEventArgs> ScheduledDateChanged;

    event EventHandler<MatchSpectatorsCountChangedEventArgs> SpectatorsCountChanged;

    event EventHandler<ContainersReorderRequestEventArgs> ContainersReorderRequest;

    event EventHandler<MatchConfigurationUpdatedArgs> MatchConfigurationsUpdated;

    event EventHandler<PlayerEjectedEventArgs> PlayerEjected;

    event EventHandler<TeamMemberDisqualifiedEventArgs> TeamMemberDisqualified;

    event EventHandler<CommentsUpdatedArgs> CommentsUpdated;

    event EventHandler<LastFoulBeforeBonusReachedArgs> LastFoulBeforeBonusReached;

    event EventHandler<LastTimeoutReachedArgs> LastTimeoutReached;

    event EventHandler<FinalTwoMinutesAdjustmentArgs> FinalTwoMinutesAdjustment;

    event EventHandler<PeriodShootingDirectionsUpdatedArgs> PeriodShootingDirectionsUpdated;

    event EventHandler<FoulEditedEventArgs> FoulEdited;
}
