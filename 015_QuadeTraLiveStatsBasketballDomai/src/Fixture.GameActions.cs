/*
 * Handles the fixture's game actions: deleting, confirming, flagging, holding and reordering them,
 * and setting ball possession, the possession arrow, score status and signatures. Command methods
 * check rules against the current state and publish event DTOs. The ApplyEvent and On... handlers
 * change the aggregate's fields from those DTOs, such as _gameActions, _ballPossession,
 * _possessionArrow and the team data. Deletion is the longest path: it removes descendants first,
 * unlinks free throws, removes the action, then revalidates shot and rebound links and recomputes
 * fouls, possession and shot qualifiers from what remains.
 */
using System.Collections.ObjectModel;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Flagging;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PostGameEdits;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.GameActions;
using QuadeTra.LiveStats.Basketball.Domain.Properties;
using QuadeTra.LiveStats.Core;
using static QuadeTra.LiveStats.Basketball.DataContracts.Extensions;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Synchronization.Time;
using System;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable CS0618 // obsolete code

namespace QuadeTra.LiveStats.Basketball.Domain;

 public sealed partial class Fixture : AggregateRoot<string>
{
    internal void DeleteAction(int actionId)
    {
        var gameAction = GetGameAction(actionId);
        // Capture the preceding primary action before anything is removed, because the
        // recalculations and qualifier updates at the end of the method need it.
        var previousAction = _gameActions.PreviousPrimary(gameAction);

        gameAction.ValidateRemoval();

        // A fighting foul's linked individual fouls are deleted before the fighting foul itself.
        if (gameAction is FightingFoul fightingFoul)
        {
            DeleteLinkedIndividualFouls(fightingFoul);
        }

        {
            var freeThrow = gameAction as FreeThrow;

            if (freeThrow != null)
            {
                // Only the last free throw of a sequence can be deleted: any later action that is
                // a free throw with the same SequenceNo blocks the deletion.
                var laterFreeThrow =
                    _gameActions.EnumerateFrom(actionId)
                        .Skip(1) // the action itself
                        .OfType<FreeThrow>()
                        .FirstOrDefault(x => x.SequenceNo == freeThrow.SequenceNo);

                if (laterFreeThrow != null)
                {
                    throw ErrorCode.NotLastInSequenceFreeThrowCannotBeDeleted.Exception(
                    Resources.NotLastInSequenceFreeThrowCannotBeDeleted);

                }

                // Deleting the first free throw of a foul that still has free throws assigned
                // publishes an award of zero free throws for that foul.
                if (freeThrow.SequenceNo == 1 && freeThrow.Foul != null && freeThrow.Foul.HasFreeThrowsAssigned())
                {
                    PublishEvent(new FoulAwardedWithFreeThrowsEventDto(Id, freeThrow.Foul.Id, 0/*0 free throws*/, 0, true, false));
                }
            }

            // Descendants are pushed onto a stack and popped, so they are deleted in the reverse
            // of the order GetDescendants yields them, and all before the action itself.
            var remaining = new Stack<GameAction>(gameAction.GetDescendants());

            while (remaining.Count > 0)
            {
                var action = remaining.Pop();
                DeleteGameAction(action);
                // Each OffensiveFoulTurnover descendant triggers a qualifier update for the shot
                // following the parent action, not the descendant.
                if (action is OffensiveFoulTurnover) { UpdateQualifiersForFollowingShot(gameAction.Id); }
            }
        }

        {
            var foul = gameAction as Foul;

            // A deleted foul leaves no dangling references: every free throw from the foul onward
            // that points at it has its Foul link cleared in memory.
            if (foul != null && foul.HasFreeThrowsAssigned())
            {
                foreach (var freeThrow in _gameActions.EnumerateFrom(foul.Id).OfType<FreeThrow>().Where(x => x.Foul == foul))
                {
                    freeThrow.Foul = null;
                }
            }
        }

        // The action itself is removed only after its descendants and after its free throw links
        // are handled.
        DeleteGameAction(gameAction);

        {
            var rebound = gameAction as Rebound;
            // The `as FieldGoal` cast passes null when the rebound's shot is another kind of shot.
            if (rebound != null) { ValidateShotAndReboundRelation(rebound.Shot as FieldGoal); }
        }

        ValidateLastShotAndReboundRelation();

        // Foul, possession and turnover recalculation only runs once the game has left the
        // pre-game state.
        if (MatchState != MatchState.PreGame)
        {
            RecalculateNextFoulPossessionAndTurnover(previousAction);
            ReCalculatePossession();
        }

        // Removing a shot or turnover can change the qualifiers of the next shot, so they are
        // recomputed starting from the preceding primary action.
        if (previousAction != null && (gameAction is Shot || gameAction is Turnover))
        {
            UpdateQualifiersForFollowingShot(previousAction.Id);
        }
    }

    /// <summary>
    /// Publishes the action's OnRemoving events, then the removal event, then its OnRemoved events,
    /// in that order.
    /// </summary>
    private void DeleteGameAction(GameAction gameAction)
    {
        PublishEvents(gameAction.OnRemoving(Id));
        PublishEvent(new GameActionRemovedEventDto(Id, gameAction.Id));
        PublishEvents(gameAction.OnRemoved(Id));
    }

    /// <summary>
    /// Does nothing for actions that are not IHoldable or whose hold state already matches, so an
    /// event is published only on a real change.
    /// </summary>
    public void SetActionOnHold(int gameActionId, bool onHold)
    {
        if (!(GetGameAction(gameActionId) is IHoldable ga))
        {
            return;
        }

        if (ga.IsOnHold == onHold)
        {
            return;
        }

        PublishEvent(new ActionOnHoldChangedEventDto { GameActionId = gameActionId, IsOnHold = onHold });
    }

    private void ApplyEvent(GameActionRemovedEventDto @event)
    {
        var gameAction = GetGameAction(@event.GameActionId);
        // OnApplyRemoval runs while the action is still in the collection, before it is removed.
        gameAction.OnApplyRemoval();
        _gameActions.Remove(gameAction.Id);

        // Removing a participation can change who played, so participation is recalculated for
        // both teams.
        if (gameAction is Participation participation)
        {
            RecalculatePlayerParticipation(TeamIdDto.Team1);
            RecalculatePlayerParticipation(TeamIdDto.Team2);
        }

        // Under rulesets that increase timeouts, removing a team's timeout decreases that team's
        // timeout count for the action's period; timeouts with no team are skipped.
        if (gameAction is TimeOut && GameRuleset.ShouldIncreaseTimeouts())
        {
            var teamId = gameAction.Team?.Id;

            if (teamId != null)
            {
                PeriodAggregate.Get(gameAction.Period).GetTeamInfo(gameAction.Team.Id).DecreaseTimeouts();
            }
        }
    }

    private void ApplyEvent(ActionOnHoldChangedEventDto @event)
    {
        if (GetGameAction(@event.GameActionId) is IHoldable ga)
        {
            ga.IsOnHold = @event.IsOnHold;
        }
    }

    /// <summary>
    /// Throws for actions that do not implement IConfirmableGameAction; participations also go
    /// through EnsureCanConfirmParticipation before the confirmation event is published.
    /// </summary>
    internal void ConfirmGameAction(GameAction gameAction)
    {
        if (gameAction is not IConfirmableGameAction)
        {
            throw ErrorCode.GameActionIsNotConfirmable.Exception(
                string.Format(Resources.GameActionNotConfirmable, gameAction.Id));
        }

        if (gameAction is Participation participation)
        {
            EnsureCanConfirmParticipation(participation);
        }

        PublishEvent(new GameActionConfirmedEventDto(Id, gameAction.Id));
    }

    /// <summary>
    /// The cast relies on ConfirmGameAction having checked the type before publishing the event.
    /// </summary>
    private void ApplyEvent(GameActionConfirmedEventDto @event) =>
        ((IConfirmableGameAction) GetGameAction(@event.GameActionId)).Confirm();

    /// <summary>
    /// Publishes nothing when the status is unchanged; otherwise the clock time is converted to an
    /// action time within the current period.
    /// </summary>
    internal void ChangeScoreStatus(ClockTime time, ScoreStatusDto newScoreStatus)
    {
        if (newScoreStatus == _scoreStatus)
        {
            return;
        }

        var actionTime = CurrentPeriod.GetActionTime(time);
        PublishEvent(new ScoreStatusChangedEventDto(Id, actionTime, newScoreStatus));
    }

    internal GameAction GetGameAction(int actionNo) => _gameActions[actionNo];

    /// <summary>
    /// Converts a failed cast into the domain error SpecifiedGameActionIsNotOfType instead of
    /// letting InvalidCastException escape.
    /// </summary>
    internal TGameAction GetGameAction<TGameAction>(int actionNo)
        where TGameAction : GameAction
    {
        var gameAction = GetGameAction(actionNo);

        try
        {
            return (TGameAction)gameAction;
        }
        catch (InvalidCastException)
        {
            throw ErrorCode.SpecifiedGameActionIsNotOfType.Exception(
                string.Format(Resources.SpecifiedGameActionIsNotOfType, actionNo, nameof(TGameAction)));
        }
    }

    internal void FlagGameAction(int actionId, GameActionFlagDto flag)
    {
        var gameAction = GetGameAction(actionId);
        FlagGameAction(gameAction, flag);
    }

    /// <summary>
    /// Unflagging goes through the shared overload with null for the actions to flag and the given
    /// actions as those to unflag.
    /// </summary>
    internal void UnflagGameActions(GameActionFlagDto flag, IEnumerable<GameAction> gameActionsToUnflag)
    {
        FlagGameActions(flag, null, gameActionsToUnflag);
    }

    internal void FlagGameActions(GameActionFlagDto flag,
        IEnumerable<GameAction> gameActionsToFlag)
    {
        // Flagging goes through the same overload with null for the actions to unflag.
        FlagGameActions(flag, gameActionsToFlag, null);
    }

    /// <summary>
    /// Walks primary actions backwards from the last one and stops at the first action from another
    /// period, yielding each primary followed by its descendants. Results are produced lazily and
    /// are empty when there is no current period.
    /// </summary>
    internal IEnumerable<GameAction> GetCurrentPeriodGameActions()
    {
        if (CurrentPeriod == null)
        {
            yield break;
        }

        foreach (var primaryEvent in _gameActions.ReverseEnumerate().TakeWhile(item => item.Period == CurrentPeriod))
        {
            yield return primaryEvent;

            foreach (var descendant in primaryEvent.GetDescendants())
            {
                yield return descendant;
            }
        }
    }


    private void OnLicenseOptionsSet(LicenseOptionsSetEventDto @event)
    {
        _licenseOptions = @event.Options;
        // Records that a license-options event has been applied, separately from the options value
        // itself.
        _licenseOptionsEventProduced = true;
    }

    private void OnStatisticiansUpdated(StatisticiansUpdatedEventDto @event) =>
        _statisticians = new Core.ReadOnlySet<Statistician>(@event.Statisticians.Select(x => x.ToDomain()));

    private void OnOperatingModeUpdated(OperatingModeUpdatedEventDto @event) =>
        _operatingMode = @event.OperatingMode.ToDomain();

    private void OnGameSettingsUpdated(GameRulesUpdatedEventDto @event)
    {
        GameRules = @event.GameRules.ToDomain();
        UpdateGameRuleset();
    }

    /// <summary>
    /// Legacy V1 event shapes are converted by EventBackwardsResolver and handled by the V2
    /// overload; the team and game-detail handlers below follow the same pattern.
    /// </summary>
    private void OnOfficialsUpdated(OfficialsUpdatedEventDto @event) => OnOfficialsUpdated(EventBackwardsResolver.ResolveOfficials(@event));

    private void OnOfficialsUpdated(OfficialsUpdatedEventDtoV2 @event)
    {
        _officials = new ReadOnlyCollection<Official>(@event.Officials.Select(x => x.ToDomain()).ToList());
        // The V2 handlers for officials, team members, players, team details and game details each
        // finish with UpdateLastLiveStatsId.
        UpdateLastLiveStatsId();
    }

    private void OnTeamMembersUpdated(TeamMembersUpdatedEventDto @event) => OnTeamMembersUpdated(EventBackwardsResolver.ResolveTeamMembers(@event));

    private void OnTeamMembersUpdated(TeamMembersUpdatedEventDtoV2 @event)
    {
        GetTeam(@event.TeamId).SetTeamMembers(@event.Members.Select(x => x.ToDomain()));
        UpdateLastLiveStatsId();
    }

    private void OnTeamPlayersUpdated(TeamPlayersUpdatedEventDto @event) =>
        OnTeamPlayersUpdated(EventBackwardsResolver.ResolveTeamPlayers(@event));

    private void OnTeamPlayersUpdated(TeamPlayersUpdatedEventDtoV2 @event)
    {
        // A null Players list is passed through to SetPlayers as null.
        GetTeam(@event.TeamId).SetPlayers(@event.Players?.Select(x => x.ToDomain()));
        UpdateLastLiveStatsId();
    }

    private void OnTeamGeneralInformationUpdated(TeamGeneralInfoUpdatedEventDto @event) => OnTeamGeneralInformationUpdated(EventBackwardsResolver.ResolveTeamDetails(@event));

    private void OnTeamGeneralInformationUpdated(TeamGeneralInfoUpdatedEventDtoV2 @event)
    {
        GetTeam(@event.TeamId).Details = @event.TeamInfo.ToDomain();
        UpdateLastLiveStatsId();
    }

    /// <summary>
    /// A single event always sets both teams' shooting directions, and likewise both bench
    /// locations below.
    /// </summary>
    private void OnTeamShootingDirectionUpdated(TeamShootingDirectionUpdatedEventDto @event)
    {
        Team1.ShootingDirection = @event.Team1ShootingDirection.ToDomain();
        Team2.ShootingDirection = @event.Team2ShootingDirection.ToDomain();
    }

    private void OnTeamBenchLocationUpdated(TeamBenchLocationUpdatedEventDto @event)
    {
        Team1.BenchLocation = @event.Team1BenchLocation.ToDomain();
        Team2.BenchLocation = @event.Team2BenchLocation.ToDomain();
    }

    private void OnGeneralInformationUpdated(GeneralGameDetailsUpdatedEventDto @event) => OnGeneralInformationUpdated(EventBackwardsResolver.ResolveGameDetails(@event));

    private void OnGeneralInformationUpdated(GeneralGameDetailsUpdatedEventDtoV2 @event)
    {
        _gameDetails = @event.GameDetails.ToDomain();
        UpdateLastLiveStatsId();
    }

    private void OnCommentsUpdated(CommentsUpdatedEventDto @event) =>
        _comments = @event.Comments;

    /// <summary>
    /// Assumes the targeted action implements IGameActionWithLocation; otherwise the cast throws.
    /// </summary>
    private void ApplyEvent(GameActionFieldLocationModifiedEventDto @event) {
        ((IGameActionWithLocation)_gameActions[@event.GameActionId]).Location = @event.Location.ToDomain();
    }

    private void ApplyEvent(GameActionsFlagsModifiedEventDto @event)
    {
        foreach (var gameActionFlagsDto in @event.GameActionsWithFlagsUpdated)
        {
            // Each listed action's flags are replaced by the event's full set, not merged with its
            // existing flags.
            _gameActions[gameActionFlagsDto.GameActionId].Flags = new Core.ReadOnlySet<GameActionFlagDto>(gameActionFlagsDto.Flags);
        }
    }

    internal void ChangeBallPossession(TeamIdDto team, ClockTime clockTime)
    {
        // Manual possession changes are only allowed when the ruleset enables ball possession.
        if (!GameRuleset.Game.IsBallPossessionEnabled)
        {
            ErrorCode.GameActionNotSupported.Throw(Resources.BallPossessionChangeNotAllowed);
        }

        SetBallPossessingTeam(team, clockTime);
    }

    internal void SetPostGameSignatures(SignatureDto[] signatures)
    {
        // Post-game and protest signatures require a finished game; pre-game signatures below have
        // no state check.
        CheckGameIsInFinishedState();
        PublishEvent(new PostGameSignaturesSetEventDto { Signatures = signatures });
    }

    internal void SetGameProtestSignatures(SignatureDto[] signatures)
    {
        CheckGameIsInFinishedState();
        PublishEvent(new GameProtestSignaturesSetEventDto { Signatures = signatures });
    }

    internal void SetPreGameSignatures(SignatureDto[] signatures)
    {
        PublishEvent(new PreGameSignaturesSetEventDto { Signatures = signatures });
    }

    private void ApplyEvent(BallPossessionChangedEventDto @event) => _ballPossession = @event.BallPossession;


    internal void ChangePossessionArrow(TeamIdDto team, ClockTime clockTime)
    {
        // Requires the game to be in progress and, when the ruleset requires game time, a non-null
        // game time; the event is published only when the arrow actually changes.
        CheckGameIsInGameState();

        if (GameRuleset.Game.IsGameTimeRequired)
        {
            ArgumentNullException.ThrowIfNull(clockTime.GameTime, nameof(clockTime.GameTime));
        }

        if (_possessionArrow != team)
        {
            PublishEvent(
                new PossessionArrowChangedEventDto(Id, clockTime.ActualTimeUtc, clockTime.GameTime, team));
        }
    }

    private void ApplyEvent(PossessionArrowChangedEventDto @event)
    {
        _possessionArrow = @event.PossessionArrow;
        // Besides storing the arrow, applying the event runs the period-start arrow handling.
        HandlePossessionArrowAfterPeriodStart(@event.PossessionArrow);
    }

    private void OnFixtureCleared(FixtureClearedEventDto @event)
    {
        // A cleared fixture is reset through Initialize.
        Initialize();
    }

    private void ApplyEvent(ScoreStatusChangedEventDto @event) => _scoreStatus = @event.Status;

    private void ApplyEvent(GameActionsMovedEventDto @event)
    {
        // Actions are moved one by one, each after the previous, which keeps their relative order:
        // ids [7, 8] with target 3 place 7 after 3, then 8 after 7.
        var previousItemId = @event.TargetEventIdToInsertAfter;
        var movedItem = _gameActions[@event.GameEventIds[0]];

        foreach (var actionIdToMove in @event.GameEventIds)
        {
            _gameActions.MoveAfter(previousItemId, actionIdToMove);
            previousItemId = actionIdToMove;
        }

        // When the first moved action is a substitution, its group is taken out and reinserted
        // after the group of the nearest substitution found searching backwards from the target,
        // or first if none is found; players on court are then recomputed.
        if (movedItem is Substitution substitution)
        {
            var substitutionGroup = _substitutionGroups[substitution.GroupId];
            _substitutionGroups.Remove(substitutionGroup.Id);
            var previousSubstitutionGroup = _gameActions.ReverseEnumerateFrom(@event.TargetEventIdToInsertAfter).OfType<Substitution>().FirstOrDefault();

            if (previousSubstitutionGroup == null)
            {
                _substitutionGroups.AddFirst(substitutionGroup);
            }
            else
            {
                _substitutionGroups.AddAfter(previousSubstitutionGroup.GroupId, substitutionGroup);
            }

            SetLatestPlayersOnCourt();
        }
    }

    private void ApplyEvent(PostGameEditsConfirmedEventDto @event) => _lastPostGameEditsEventSeqNo = @event.SequenceNo;

    /// <summary>
    /// Any other event only records its sequence number.
    /// </summary>
    private void ApplyEvent(EventDto @event) => _lastEventSequenceNo = @event.SequenceNo;

    private void MoveGameActionsIfNeeded(TimeSpan originalClock, params int[] gameActionIds)
    {
        var gameAction = GetGameAction(gameActionIds.First());

        //if the clock hasn't actually changed, no actions require reordering.
        //Returning here avoids having to set an event property to determine which group the event is coming from.
        if (gameAction.GameTime.InGameTime == originalClock)
            return;

        // The last argument tells GetPreviousForMoving whether the clock moved later (true) or
        // earlier (false) in the period.
        var previousEvent = _gameActions.GetPreviousForMoving(gameAction.Id,
            gameAction.GameTime,
            gameAction.GameTime.InGameTime > originalClock);

        // moving primary events, PreviousPrimary is equal to the same previous event
        var previousPrimaryEvent = _gameActions.PreviousPrimary(gameAction);

        // A move event is published only when the new predecessor differs from the action's
        // current previous primary action.
        if (previousEvent != null && previousEvent != previousPrimaryEvent)
            PublishEvent(new GameActionsMovedEventDto(Id, previousEvent.Id, gameActionIds, false));
    }

    private void SetBallPossessingTeam(TeamIdDto team, ClockTime clockTime)
    {
        CheckGameIsInGameState();

        // Same checks as ChangePossessionArrow: the game must be in progress, game time is
        // required where the ruleset demands it, and an event is published only on a change.
        if (GameRuleset.Game.IsGameTimeRequired)
        {
            ArgumentNullException.ThrowIfNull(clockTime.GameTime, nameof(clockTime.GameTime));
        }

        if (_ballPossession != team)
        {
            PublishEvent(new BallPossessionChangedEventDto(Id, clockTime.ActualTimeUtc, clockTime.GameTime, team));
        }
    }

    private void ReCalculatePossession()
    {
        if (!GameRuleset.Game.IsBallPossessionEnabled)
        {
            return;
        }

        // Starts from the last action and skips back over timeouts and substitutions, since these
        // do not determine possession; the loop also ends once no earlier action remains.
        var gameAction = _gameActions.Last;

        while (gameAction is TimeOut or Substitution)
        {
            gameAction = _gameActions.Previous(gameAction);
        }

        var possession = gameAction?.GetBallPossession();
        var parent = gameAction?.GetParent();

        // If the action itself yields no possession, its parent's possession is used; with
        // neither, the current possession is kept and nothing is published.
        if (possession is null && parent is not null)
        {
            possession ??= parent.GetBallPossession();
        }

        var newPossession = possession ?? _ballPossession;

        if (newPossession == _ballPossession)
        {
            return;
        }

        // Without a source action, the event uses the synchronized current UTC time and the
        // current period's length as game time.
        var time = gameAction?.GameTime.ActualTimeUtc ?? SynchronizedDateTime.GetUtcNow();
        var currentPeriodLength = gameAction?.GameTime.InGameTime ?? CurrentPeriod?.Length;

        PublishEvent(new BallPossessionChangedEventDto(Id, time, currentPeriodLength, newPossession));
    }

    /// <summary>
    /// Unspecified yields an InvalidTeamId domain error listing both team ids; any other value
    /// outside Team1 and Team2 throws NotSupportedException.
    /// </summary>
    internal Team GetTeam(TeamIdDto teamId) => teamId switch
    {
        TeamIdDto.Team1 => Team1,
        TeamIdDto.Team2 => Team2,
        TeamIdDto.Unspecified => throw ErrorCode.InvalidTeamId.Exception(
            string.Format(Resources.InvalidTeamId, Team1.Id, Team2.Id)),
        _ => throw new NotSupportedException(
            string.Format(Resources.TeamIdNotSupported, teamId))
    };

    /// <summary>
    /// Players must be active and team members not deleted; First throws InvalidOperationException
    /// when no such person matches, and any other role throws PersonNotFound.
    /// </summary>
    private Person GetPersonOrThrow(TeamIdDto teamId, PersonRoleDto role, long personId)
    {
        return role switch
        {
            PersonRoleDto.Player => GetTeam(teamId).Players.First(x => x.Id == personId && x.IsActive),
            PersonRoleDto.TeamMember => GetTeam(teamId).Members.First(x => x.Id == personId && !x.IsDeleted),
            _ => throw ErrorCode.PersonNotFound.Exception(Resources.PersonNotFound)
        };
    }
}
