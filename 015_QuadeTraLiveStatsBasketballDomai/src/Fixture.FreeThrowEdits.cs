/*
 * Edits and completes free-throw sequences on the fixture by publishing domain events. When a
 * submitted sequence differs from what is registered, the code moves the foul's award, edits,
 * inserts, registers or deletes free throws position by position, and reconciles their rebounds
 * and assists. After each edit or addition, OnFreeThrowAddedOrUpdated reads the action back from
 * _gameActions, so it relies on the published event already being applied. Second-chance and
 * points-from-turnover flags come from walking backwards through primary actions to the last
 * possession-changing action. Behaviour is gated by GameRules, GameRuleset and _licenseOptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.GameActions;
using QuadeTra.LiveStats.Basketball.Domain.Properties;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Synchronization;

namespace QuadeTra.LiveStats.Basketball.Domain;

public sealed partial class Fixture : AggregateRoot<string>
{
    /// <summary>
    /// Reconciles the single rebound hanging off the last registered free throw: it is removed,
    /// registered or edited, and the shot-rebound relation is then validated.
    /// </summary>
    private void HandleFreeThrowsRebound(
        TeamIdDto reboundTeamId,
        FreeThrow lastRegisteredFreeThrow,
        long? reboundPlayerId,
        bool isDeadBallRebound,
        ClockTime reboundTime)
    {
        // This check runs before every other branch, so a dead-ball request is rejected even when
        // it would only have led to deleting the rebound.
        if (!GameRules.IsDeadBallReboundsRegistrationEnabled && isDeadBallRebound)
        {
            throw ErrorCode.DeadBallRegistrationIsDisabled.Exception(
                Resources.DeadBallRegistrationIsDisabled);
        }

        // A made free throw cannot keep a rebound, and an Unspecified team means no rebound is
        // wanted; in both cases any existing rebound is deleted.
        if (reboundTeamId == TeamIdDto.Unspecified || lastRegisteredFreeThrow.Succeeded)
        {
            if (lastRegisteredFreeThrow.Rebound is not null)
            {
                DeleteGameAction(lastRegisteredFreeThrow.Rebound);
            }

            // Only a missed free throw has a shot-rebound relation to check.
            if (!lastRegisteredFreeThrow.Succeeded)
            {
                ValidateShotAndReboundRelation(lastRegisteredFreeThrow);
            }

            return;
        }

        // A dead-ball rebound is credited to the team only, so supplying a player with it is an
        // error.
        if (reboundPlayerId is not null && isDeadBallRebound)
        {
            throw ErrorCode.DeadBallReboundCannotBeAllocatedToPlayer.Exception(
                Resources.DeadBallReboundCannotBeAllocatedToPlayer);
        }

        // The rebound time is resolved against the free throw's own period, not the current one.
        var reboundTimeInfo = lastRegisteredFreeThrow.Period.GetActionTime(reboundTime);

        // With no rebound yet, one is registered under a fresh action number. With an existing
        // one, an edit is published only when an attribute actually differs, which avoids no-op
        // edit events.
        if (lastRegisteredFreeThrow.Rebound is null)
        {
            PublishEvent(
                new ReboundRegisteredEventDto(
                    Id,
                    NextActionNo(),
                    reboundTimeInfo,
                    lastRegisteredFreeThrow.Id,
                    reboundTeamId,
                    reboundPlayerId,
                    isDeadBallRebound,
                    isAddedBySystem: false));
        }
        else if (lastRegisteredFreeThrow.Rebound.DoAttributesDiffer(reboundTeamId, reboundTimeInfo.ToDomain(), reboundPlayerId, isDeadBallRebound))
        {
            PublishEvent(
                new ReboundEditedEventDto(
                    Id,
                    lastRegisteredFreeThrow.Rebound.Id,
                    reboundTimeInfo,
                    lastRegisteredFreeThrow.Id,
                    reboundTeamId,
                    reboundPlayerId,
                    isDeadBallRebound));
        }

        // Runs on both paths, including when nothing was published.
        ValidateShotAndReboundRelation(lastRegisteredFreeThrow);
    }

    /// <summary>
    /// Walks positions 0 to max(updatedFreeThrows.Length, currentSequenceLength)-1. Positions below
    /// both lengths are edited, positions only in the new length are added, and the rest are
    /// deleted. Example: current 3 and new 2 edits positions 0 and 1 and deletes 2. Current 1 and
    /// new 3 edits 0 and adds 1 and 2. updatedFreeThrows needs at least newSequenceLength entries
    /// and registeredFreeThrows at least currentSequenceLength.
    /// </summary>
    private void HandleFreeThrowSequenceEdit(int? foulId, ClockTime clockTime,
        TeamIdDto freeThrowTeamId, long playerId,
        bool[] updatedFreeThrows, bool isFastBreak, Guid
        setId, int newSequenceLength, FreeThrow[] registeredFreeThrows,
        int currentSequenceLength, AwardedFreeThrows awardedFreeThrows)
    {
        if (GameRuleset.Game.IsGameTimeRequired)
        {
            // When the ruleset demands game time, a missing game time is rejected before any event
            // is published.
            ArgumentNullException.ThrowIfNull(clockTime.GameTime, "clockTime.GameTime");
        }

        GetTeam(freeThrowTeamId).CheckPlayerIsActive(playerId);

        // previousAction stays null when foulId is null or unknown. The time check only runs when
        // a game time is present: a free throw earlier than its foul is rejected.
        GameAction? previousAction = null;
        if (foulId is not null && _gameActions.TryGetItem(foulId.Value, out previousAction) &&
            clockTime.GameTime is { } gameTime &&
            previousAction?.OccuredAfter(gameTime) == true)
        {
            ErrorCode.FreeThrowCannotBeRegisteredPriorFoul
                .Throw(Resources.FreeThrowCannotBeRegisteredPriorFoul);
        }

        // Null when the referenced action is not a Foul; later steps then skip the re-award and
        // the fighting-foul handling.
        var foulAction = previousAction as Foul;

        // Splits the awarded value into a total count and, through the out parameter, the count
        // already mapped; both go into the award event.
        var foulTotalAwardedFreeThrowCount = GetFreeThrowCount(
            awardedFreeThrows, out var foulAlreadyMappedFreeThrowCount);

        // Picks the highest SequenceNo, or null for an empty sequence.
        var lastRegisteredFreeThrow = registeredFreeThrows
            .OrderBy(f => f.SequenceNo)
            .LastOrDefault();

        // Either register new 'Foul Award' event
        if (foulAction is not null && awardedFreeThrows != foulAction.AwardedFreeThrowCount)
        {
            // Re-awards the foul only when its stored award differs from the requested one.
            PublishEvent(
                new FoulAwardedWithFreeThrowsEventDto(
                    Id,
                    previousAction.Id,
                    foulTotalAwardedFreeThrowCount,
                    foulAlreadyMappedFreeThrowCount,
                    true,
                    false));
        }

        // Or 'unamp' current foul award.
        // NOTE: this can be also called when all free-throws are registered against a foul with two free-throws:
        // 1. GIVEN: this foul has currently 2 free-throws 
        // 2. AND:   the foul is edited to have 1 free-throw
        // 3. WHEN:  register that last remaining free-throw
        // 4. THEN:  this event ensures full un-mapping of this foul since this is the last free-throw for it

        GameAction? otherFoulAction = null;
        // Finds the foul that the existing sequence is currently attached to.
        if (lastRegisteredFreeThrow?.FoulId is not null)
            _gameActions.TryGetItem(lastRegisteredFreeThrow.FoulId.Value, out otherFoulAction);

        // When the sequence now belongs to another foul, or to none, the old foul is unmapped by
        // awarding it zero free throws.
        if (otherFoulAction is not null && lastRegisteredFreeThrow?.FoulId != foulId)
        {
            PublishEvent(
                new FoulAwardedWithFreeThrowsEventDto(
                    Id,
                    lastRegisteredFreeThrow!.FoulId!.Value,
                    0,
                    0,
                    true,
                    false)
            );
        }

        // Starts as the anchor that new free throws are inserted after. It is replaced while
        // shrinking, or after each addition.
        var lastUpdatedFreeThrow = lastRegisteredFreeThrow;

        // Time info comes from the existing sequence's period, otherwise from the foul's period.
        // With neither, DomainException 199 is thrown.
        var foulTimeInfo = registeredFreeThrows.Length > 0 ?
            registeredFreeThrows[0].Period.GetActionTime(clockTime) :
            foulAction is not null ?
                foulAction.Period.GetActionTime(clockTime) :
                // This should never happen
                throw new DomainException(199,
                    Resources.FreeThrowCannotBeRegisteredPriorFoul);

        // Each flag is true only if the input says so and the matching license option counts free
        // throws. Second-chance and from-turnover are only computed when a sequence already
        // exists, so a brand-new sequence gets false for both.
        var shouldSetFastBreak = ShouldSetFastBreak(isFastBreak);
        var shouldSetSecondChancePoints = false;
        var shouldSetPointsFromTurnover = false;
        if (lastUpdatedFreeThrow is not null)
        {
            shouldSetSecondChancePoints = ShouldSetSecondChancePoints(
                IsSecondChanceOpportunity(freeThrowTeamId, lastUpdatedFreeThrow.Period,
                    foulAction, true));
            shouldSetPointsFromTurnover = ShouldSetPointsFromTurnover(
                IsPointsFromTurnoverOpportunity(freeThrowTeamId, lastUpdatedFreeThrow.Period, foulAction, true));
        }

        // Bounded by the larger length so that positions dropped from the sequence are still
        // visited for deletion.
        for (var i = 0; i < Math.Max(updatedFreeThrows.Length, currentSequenceLength); ++i)
        {
            var currentFreeThrowId = i + 1;

            if (i < currentSequenceLength && i < newSequenceLength)
            {
                // Every kept free throw is re-published with the new sequence length and its new
                // SequenceNo (index + 1), even if its result is unchanged.
                var newSucceeded = updatedFreeThrows[i];

                // Edit existing free-throw
                PublishEvent(
                    new FreeThrowEditedEventDto(
                        Id,
                        registeredFreeThrows[i].Id,
                        foulTimeInfo,
                        foulId,
                        newSequenceLength,
                        currentFreeThrowId,
                        freeThrowTeamId,
                        playerId,
                        newSucceeded,
                        setId,
                        shouldSetSecondChancePoints,
                        shouldSetPointsFromTurnover,
                        shouldSetFastBreak));

                // When the sequence grows, a kept free throw is no longer the last one, so its
                // rebound is deleted.
                if (currentSequenceLength < newSequenceLength &&
                    registeredFreeThrows[i].Rebound is not null)
                {
                    DeleteGameAction(registeredFreeThrows[i].Rebound);
                }

                // Re-checks rebound consistency now that the free throw's result and position may
                // have changed.
                var freeThrow = OnFreeThrowAddedOrUpdated(registeredFreeThrows[i].Id);

                // Save last updated free throw for FTHPA computation
                if (newSequenceLength < currentSequenceLength &&
                    i == newSequenceLength - 1)
                {
                    // When shrinking, the free throw at the new last index becomes the anchor.
                    // Example: current 3 and new 2 gives the anchor at i == 1.
                    lastUpdatedFreeThrow = freeThrow;
                }
            }
            else if (i >= currentSequenceLength && i < newSequenceLength)
            {
                // Add new free-throw
                var previousGameActionId = lastUpdatedFreeThrow?.Id;
                // Taken before publishing so the same number can be used to read the new free
                // throw back.
                var actionId = NextActionNo();
                var newSucceeded = updatedFreeThrows[i];
                // With no anchor, or nothing after the anchor, the free throw is simply appended.
                // Otherwise it is inserted directly after the anchor so the sequence stays
                // contiguous. Example: FT1 followed by a substitution means FT2 is inserted after
                // FT1, not after the substitution.
                if (previousGameActionId is null ||
                    _gameActions.NextPrimary(_gameActions[previousGameActionId.Value]) is null)
                {
                    PublishEvent(
                        new FreeThrowRegisteredEventDto(
                            Id,
                            actionId,
                            foulTimeInfo,
                            foulId,
                            newSequenceLength,
                            currentFreeThrowId,
                            freeThrowTeamId,
                            playerId,
                            newSucceeded,
                            setId,
                            shouldSetSecondChancePoints,
                            shouldSetPointsFromTurnover,
                            shouldSetFastBreak)
                    );
                }
                else
                {
                    var relativePosition =
                        new GameActionRelativePosition(previousGameActionId.Value, RelativeOrderDto.After);
                    PublishEvent(
                        new FreeThrowInsertedEventDto(
                            Id,
                            actionId,
                            relativePosition.ToDto(),
                            foulTimeInfo,
                            foulId,
                            newSequenceLength,
                            currentFreeThrowId,
                            freeThrowTeamId,
                            playerId,
                            newSucceeded,
                            setId,
                            shouldSetSecondChancePoints,
                            shouldSetFastBreak,
                            shouldSetPointsFromTurnover)
                    );
                }

                // The new free throw becomes the next anchor, so several additions chain in order.
                lastUpdatedFreeThrow = OnFreeThrowAddedOrUpdated(actionId);
            }
            else
            {
                // Delete free-throw
                foreach (var descendant in registeredFreeThrows[i].GetDescendants())
                {
                    // Descendants such as rebounds and assists go first, then the free throw
                    // itself.
                    DeleteGameAction(descendant);
                }
                DeleteGameAction(registeredFreeThrows[i]);
            }
        }

        // Both the newly linked foul and the previously linked one get fighting-foul compensation,
        // since either award may have changed.
        if (foulAction is not null && IsFightingFoul(foulAction))
        {
            CompensateIndividualFightingFoulIfRequired(foulAction);
        }

        if (otherFoulAction is Foul otherFoulAction2 && IsFightingFoul(otherFoulAction2))
        {
            CompensateIndividualFightingFoulIfRequired(otherFoulAction2);
        }
    }

    /// <summary>
    /// Reports equality only when the lengths match, the referenced foul's award is unchanged and
    /// no free throw differs at its index. An unknown foul id, or an action that is not a Foul,
    /// skips the award comparison.
    /// </summary>
    private bool AreFreeThrowSequencesEqual(FreeThrow[] registeredFreeThrows,
        bool[] newFreeThrows, long? playerId, TeamIdDto teamId,
        int? foulId, bool isFastBreak, GameTime gameTime,
        AwardedFreeThrows awardedFreeThrows)
    {
        if (registeredFreeThrows.Length != newFreeThrows.Length)
        {
            return false;
        }

        if (foulId is not null && _gameActions.TryGetItem(foulId.Value, out var previousAction) &&
            previousAction is Foul foulAction)
        {
            if (foulAction.AwardedFreeThrowCount != awardedFreeThrows)
            {
                return false;
            }
        }

        for (int i = 0; i < registeredFreeThrows.Length; i++)
        {
            var ft = registeredFreeThrows[i];
            var newSucceeded = newFreeThrows[i];

            if (ft.DoAttributesDiffer(
                    foulId, isFastBreak, playerId, newSucceeded, teamId, gameTime))
            {
                return false;
            }
        }

        return true;
    }

    private void HandleFreeThrowsMoving(IReadOnlyList<FreeThrow> freeThrows,
        TimeSpan originalTime)
    {
        // freeThrows must be non-empty. The first free throw's in-game time is compared with the
        // time it had before the edit.
        if (freeThrows[0].GameTime.InGameTime == originalTime)
            // Not moving
            return;

        // Despite the name, this holds the free-throw ids; they are moved as one block.
        var fouls = freeThrows.Select(freeThrow => freeThrow.Id).ToArray();
        // actionsToSkip makes the search ignore the moving block itself. gameClockIncrease tells
        // it whether the new time is later than the original.
        var movingFreeThrowPosition = _gameActions.GetPreviousForMoving(
            freeThrows[0].Id,
            freeThrows[0].GameTime,
            gameClockIncrease: freeThrows[0].GameTime.InGameTime > originalTime,
            actionsToSkip: fouls.Length);

        var realMovingFreeThrowPosition = _gameActions.PreviousPrimary(_gameActions[freeThrows[0].Id]);
        // A move is published only when the computed predecessor differs from the current one.
        if (movingFreeThrowPosition is not null &&
            realMovingFreeThrowPosition != movingFreeThrowPosition)
        {
            PublishEvent(
                new GameActionsMovedEventDto(
                    Id,
                    movingFreeThrowPosition.Id,
                    fouls,
                    movedByUser: false));
        }
    }

    private void HandleEditFreeThrowAssists(IReadOnlyCollection<FreeThrow> freeThrows, long? assistPlayerId)
    {
        // Without an assist player, or with a single free throw, every assist on the sequence is
        // removed. So a lone free throw never keeps an assist.
        if (assistPlayerId is null || freeThrows.Count == 1)
        {
            foreach (var ft in freeThrows)
            {
                if (ft.Assist is not null)
                {
                    PublishEvent(new GameActionRemovedEventDto(
                        Id,
                        ft.Assist.Id));
                }
            }
        }
        else
        {
            // The assist goes on the first made free throw. If none was made, the method returns
            // and existing assists stay as they are.
            var assistedFreeThrow = freeThrows.FirstOrDefault(ft => ft.Succeeded);
            if (assistedFreeThrow is null) return;

            var otherFreeThrows = freeThrows.Except(new[] { assistedFreeThrow });

            // Registers a new assist, or edits the existing one only when the player changed.
            if (assistedFreeThrow.Assist is null)
            {
                PublishEvent(
                    new AssistRegisteredEventDto(
                        Id,
                        NextActionNo(),
                        assistedFreeThrow.Id,
                        assistPlayerId.Value));
            }
            else if (assistedFreeThrow.Assist.DoesPlayerDiffer(assistPlayerId))
            {
                PublishEvent(new AssistEditedEventDto(
                    Id,
                    assistedFreeThrow.Assist.Id,
                    assistPlayerId.Value)
                );
            }

            // Remove assist in other free-throws
            foreach (var ft in otherFreeThrows)
            {
                if (ft.Assist is not null)
                {
                    PublishEvent(new GameActionRemovedEventDto(
                        Id,
                        ft.Assist.Id));
                }
            }
        }
    }

    /// <summary>
    /// Shrinks a foul's award to the number of free throws actually registered for it. Example:
    /// awarded 3 with 2 registered re-awards 2, edits both to sequence length 2 and removes the
    /// rebound of the last one.
    /// </summary>
    internal void FinishFreeThrowSequence(int foulId)
    {
        var foul = GetGameAction<Foul>(foulId);
        var freeThrows = _gameActions
            .OfType<FreeThrow>()
            .Where(a => a.FoulId == foulId)
            .ToArray();

        // If the registered count already matches the award, nothing is published.
        var total = GetFreeThrowCount(foul.AwardedFreeThrowCount, out _);
        if (total == freeThrows.Length)
        {
            // Nothing to change
            return;
        }

        PublishEvent(
            new FoulAwardedWithFreeThrowsEventDto(
                Id,
                foulId,
                freeThrows.Length,
                0,
                false,
                false)
        );

        // Matches HandleEditFreeThrowAssists: a single free throw keeps no assist.
        if (freeThrows.Length == 1 && freeThrows[0].Assist is not null)
        {
            PublishEvent(new GameActionRemovedEventDto(Id, freeThrows[0].Assist!.Id));
        }

        foreach (var freeThrow in freeThrows)
        {
            // Only free throws whose length is stale are edited. Their other stored values are
            // passed back unchanged, with a null PlayerId sent as 0.
            if (freeThrow.SequenceLength != freeThrows.Length)
            {
                var dto = freeThrow.Period.GetActionTime(
                    new ClockTime(
                        freeThrow.GameTime.InGameTime,
                        freeThrow.GameTime.ActualTimeUtc)
                );

                PublishEvent(
                    new FreeThrowEditedEventDto(
                        Id,
                        freeThrow.Id,
                        dto,
                        foulId,
                        freeThrows.Length,
                        freeThrow.SequenceNo,
                        freeThrow.Team.Id,
                        freeThrow.PlayerId ?? 0,
                        freeThrow.Succeeded,
                        freeThrow.SetId,
                        freeThrow.IsSecondChance,
                        freeThrow.IsFromTurnover,
                        freeThrow.IsFastBreak)
                );
            }
        }

        // Last in _gameActions enumeration order, not sorted by SequenceNo.
        var lastFreeThrow = freeThrows.LastOrDefault();

        if (lastFreeThrow?.Rebound is not null)
        {
            PublishEvent(
                new GameActionRemovedEventDto(Id, lastFreeThrow.Rebound.Id));
        }
    }

    /// <summary>
    /// Overwrites the free throw's fields from the event and resolves the foul reference, which is
    /// null when the event has no foul id.
    /// </summary>
    private void ApplyEvent(FreeThrowEditedEventDto @event)
    {
        var freeThrow = GetGameAction<FreeThrow>(@event.GameActionId);
        Foul? foul = null;
        if (@event.FoulId is not null)
            foul = GetGameAction<Foul>(@event.FoulId.Value);

        freeThrow.SetGameClockTime(@event.GameTime.GameTime);
        freeThrow.SequenceLength = @event.SequenceLength;
        freeThrow.Succeeded = @event.Succeeded;
        freeThrow.FoulId = @event.FoulId;
        freeThrow.SetTeam(GetTeam(@event.TeamId));
        freeThrow.PlayerId = @event.PlayerId;
        freeThrow.IsFastBreak = @event.IsFastBreak;
        freeThrow.Foul = foul;

        // A null flag in the event leaves the stored second-chance or turnover value untouched.
        if (@event.SecondChancePoints is not null)
            freeThrow.IsSecondChance = @event.SecondChancePoints.Value;

        if (@event.PointsFromTurnover is not null)
            freeThrow.IsFromTurnover = @event.PointsFromTurnover.Value;
    }

    /// <summary>
    /// Keeps the free throw's rebound in line with its result and position, then returns it for the
    /// caller to use as an anchor.
    /// </summary>
    private FreeThrow OnFreeThrowAddedOrUpdated(int freeThrowId)
    {
        var freeThrow = GetGameAction<FreeThrow>(freeThrowId);

        // Making sure Free Throw Rebounds logic is consistent
        var isMadeFreeThrow = !freeThrow.Succeeded;
        // isMadeFreeThrow holds true when the free throw did not succeed.
        var hasRebound = freeThrow.Rebound is not null;
        var isLastInSequence = freeThrow.IsLastInSequence();

        // We apply rules *if* properly configured
        if (isMadeFreeThrow && !hasRebound && isLastInSequence && _licenseOptions.ApplyAutoReboundsForFreeThrows)
        {
            var autoReboundRegisteredEvent = ReboundRegisteredEventDto.Automatic(
                Id, NextActionNo(), freeThrow.GameTime.ToDto(), freeThrowId, freeThrow.Team.Id,
                _licenseOptions.ApplyAutoDeadReboundsForFreeThrows);
            PublishEvent(autoReboundRegisteredEvent);
            return freeThrow;
        }

        // An existing rebound on an unsucceeded last free throw is replaced by an automatic one
        // when its team or in-game time no longer matches the free throw's.
        if (isMadeFreeThrow && hasRebound && isLastInSequence && _licenseOptions.ApplyAutoReboundsForFreeThrows)
        {
            var rebound = freeThrow.Rebound!;

            bool shouldDelete =
                rebound.Team.Id != freeThrow.Team.Id
                || rebound.GameTime.InGameTime != freeThrow.GameTime.InGameTime;

            if (shouldDelete)
            {
                DeleteGameAction(freeThrow.Rebound!);
                var autoReboundRegisteredEvent = ReboundRegisteredEventDto.Automatic(
                    Id, NextActionNo(), freeThrow.GameTime.ToDto(), freeThrowId, freeThrow.Team.Id,
                    _licenseOptions.ApplyAutoDeadReboundsForFreeThrows);
                PublishEvent(autoReboundRegisteredEvent);
            }
        }

        if (freeThrow.Rebound is null)
            return freeThrow;

        // Free throw registered: rebound MUST be deleted (as it is)
        if (freeThrow.Succeeded)
        {
            DeleteGameAction(freeThrow.Rebound!);
            return freeThrow;
        }

        // The last free throw keeps its rebound. On an earlier one, only an AutoRebound is
        // deleted; a manually entered rebound stays.
        if (isLastInSequence)
            return freeThrow;

        if (freeThrow.Rebound is AutoRebound)
        {
            DeleteGameAction(freeThrow.Rebound);
        }

        return freeThrow;
    }

    private bool ShouldSetFastBreak(bool isFastBreak)
    {
        // Same shape as the two helpers below: the input flag counts only if the license option
        // includes free throws for that statistic.
        return isFastBreak && _licenseOptions.IncludeFreeThrowsAsFastBreakPoints;
    }

    private bool ShouldSetPointsFromTurnover(bool fromTurnover)
    {
        return fromTurnover && _licenseOptions.IncludeFreeThrowsAsPointsFromTurnovers;
    }

    private bool ShouldSetSecondChancePoints(bool secondChancePoints)
    {
        return secondChancePoints && _licenseOptions.IncludeFreeThrowsAsSecondChancePoints;
    }

    /// <summary>
    /// Finds the previous possession-changing action, which must be a Shot in the same period. A
    /// free throw is second chance when that shot is by the same team and already flagged second
    /// chance, or when the shot had an offensive, non-automatic rebound by teamId. Example: team A
    /// misses, team A rebounds offensively, then a foul; team A's free throws count as second
    /// chance.
    /// </summary>
    private bool IsSecondChanceOpportunity(TeamIdDto teamId, Period period, GameAction? actionFrom = null, bool freeThrow = false)
    {
        var lastTurnoverInGame = GetPreviousPossessionChangingAction(actionFrom);
        if (lastTurnoverInGame is null || lastTurnoverInGame.Period.Number != period.Number)
        {
            return false;
        }

        var lastRebound = lastTurnoverInGame as Shot;
        if (lastRebound is null)
        {
            return false;
        }

        // If sibling freethrow was recorded as a second chance, this ft is also second chance 
        if (lastRebound.Team.Id == teamId && freeThrow && lastRebound.IsSecondChance)
            return true;

        // A missing, defensive or automatic rebound never creates a second chance.
        if (lastRebound.Rebound is null || lastRebound.Rebound.IsDefensive ||
            lastRebound.Rebound is AutoRebound)
        {
            return false;
        }

        return teamId == lastRebound.Rebound.Team.Id;
    }

    /// <summary>
    /// Walks back through primary actions from from, or the last primary action, stopping at a
    /// Turnover, a field goal, a free throw, a foul with a turnover (which returns that turnover)
    /// or an in-possession non-technical foul. Returns null when it runs past the first action.
    /// </summary>
    private GameAction? GetPreviousPossessionChangingAction(GameAction? from = null,
        bool onlyPossessionChangeFieldGoals = false)
    {
        var lastPossessionChangeAction = from ?? _gameActions.LastPrimary;

        while (lastPossessionChangeAction is not null and not Turnover)
        {
            // A jump ball compares the possession-changing action before it with the team that won
            // the tip. If they match, the earlier action is returned; otherwise the jump ball is.
            // A jump ball with nothing before it is returned as is.
            if (lastPossessionChangeAction is JumpBallSituation jumpBallSituation)
            {
                var actionBeforeJumpBall = _gameActions.PreviousPrimary(jumpBallSituation);
                if (actionBeforeJumpBall is null)
                    return jumpBallSituation;
                var prev = GetPreviousPossessionChangingAction(actionBeforeJumpBall);
                if (prev is FieldGoal lastGoal)
                {
                    if (jumpBallSituation.TeamWon == GetFieldGoalBallPossession(lastGoal))
                    {
                        return lastGoal;
                    }
                }
                else
                {
                    if (jumpBallSituation.TeamWon == prev?.GetBallPossession())
                    {
                        return prev;
                    }
                }

                return jumpBallSituation;
            }

            // With onlyPossessionChangeFieldGoals set, shots and free throws only stop the walk
            // when made or defensively rebounded.
            if (lastPossessionChangeAction is FieldGoal fieldGoal &&
                (!onlyPossessionChangeFieldGoals || fieldGoal.Succeeded || fieldGoal.Rebound?.IsDefensive == true))
            {
                break;
            }

            if (lastPossessionChangeAction is FreeThrow freeThrow &&
                (!onlyPossessionChangeFieldGoals || freeThrow.Succeeded || freeThrow.Rebound?.IsDefensive == true))
            {
                break;
            }

            if (lastPossessionChangeAction is Foul foul)
            {
                // At this point, we found a foul from where we could get the turnover associated (if any)
                if (foul.Turnover is not null)
                {
                    lastPossessionChangeAction = foul.Turnover;
                    break;
                }

                // Otherwise, only team fouls with TechFoul do NOT represent a possession change
                if (foul is { IsInPossession: true, FoulType: not ActionSubtypeDto.Technical })
                    break;
            }

            // Keep going looking for a game action that justified the possession change
            lastPossessionChangeAction = _gameActions.PreviousPrimary(lastPossessionChangeAction);
        }

        return lastPossessionChangeAction;
    }

    /// <summary>
    /// Who has the ball after a field goal: the opponent if it was made, the rebounding team if it
    /// missed and was rebounded, otherwise Unspecified.
    /// </summary>
    private static TeamIdDto GetFieldGoalBallPossession(FieldGoal? fieldGoal)
    {
        if (fieldGoal is null)
        {
            return TeamIdDto.Unspecified;
        }

        if (fieldGoal.Succeeded)
        {
            return fieldGoal.Team.Opponent.Id;
        }

        if (fieldGoal.Rebound is not null)
        {
            return fieldGoal.Rebound.Team.Id;
        }

        return TeamIdDto.Unspecified;
    }
}
