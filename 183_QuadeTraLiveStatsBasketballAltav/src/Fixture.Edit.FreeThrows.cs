/*
 * Edits a registered set of one to three free throws identified by a set id, and closes out a foul
 * whose awarded count no longer matches the throws linked to it. EditFreeThrows validates the
 * request and compares the stored set with the new outcomes. Only when they differ does
 * HandleFreeThrowSequenceEdit publish edit, register, insert or delete actions for each position.
 * After that, the set is re-read and its assist, its last-throw rebound and its position in the
 * action list are reconciled, in that order. OnFreeThrowAddedOrUpdated keeps per-throw rebounds
 * consistent, and the Should* helpers gate statistic flags behind license options.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    using System;
    using System.Linq;

    using global::QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands;
    using global::QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;
    using global::QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Fouls;
    using global::QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Shots;
    using global::QuadeTra.LiveStats.Basketball.Altavel.Domain.Extensions;
    using global::QuadeTra.LiveStats.Basketball.Altavel.Domain.GameActions;
    using global::QuadeTra.LiveStats.Basketball.Altavel.Domain.Properties;

    internal partial class Fixture
    {
        /// <summary>
        /// Entry point for editing a set: updatedFreeThrows holds one made-or-missed flag per
        /// position, so its length is the new sequence length.
        /// </summary>
        public void EditFreeThrows(int? foulId, ClockTime clockTime, TeamId teamId, int playerId, bool[] updatedFreeThrows, bool isFastBreak, TeamId reboundTeamId, int? reboundPlayerId, ClockTime reboundTime, int? assistPlayerId, Guid setId)
        {
            // This guard runs before any argument checks, so a fixture that forbids edits rejects
            // the call whatever the arguments are.
            this.CheckCanInsertOrEditGameActions();

            var newSequenceLength = updatedFreeThrows.Length;
            // Only sets of 1, 2 or 3 throws are accepted; an empty array or four entries throws
            // before anything is read or published.
            if (newSequenceLength < 1 || newSequenceLength > 3)
            {
                throw EnumExtensions.Exception(ErrorCode.CannotAwardNumberOfFreeThrowsOutsideValidRange, Resources.CannotAwardNumberOfFreeThrowsOutsideValidRange);
            }

            if (assistPlayerId.HasValue && playerId == assistPlayerId.Value)
            {
                throw EnumExtensions.Exception(ErrorCode.AssistCannotBeAwaredForThePlayerWhoMadeTheShot, Resources.AssistCannotBeAwaredForThePlayerWhoMadeTheShot);
            }

            // The stored throws of the set are ordered by SequenceNo, so index i corresponds to
            // updatedFreeThrows[i]. The set must already hold at least one throw, because index 0
            // is read right below.
            var registeredFreeThrows = this.gameActions
                .OfType<FreeThrow>()
                .Where(f => f.SetId == setId)
                .OrderBy(f => f.SequenceNo)
                .ToArray();
            var currentSequenceLength = registeredFreeThrows.Length;

            registeredFreeThrows[0].ValidateGameClockTime(clockTime.GameTime);

            // The first throw's in-game time is captured before any edit so that
            // HandleFreeThrowsMoving can later tell whether the set's time changed.
            var originalTime = registeredFreeThrows[0].GameTime.InGameTime;
            var newFt1Time = registeredFreeThrows[0].Period.GetActionTime(clockTime);

            // Assists, rebound and position are reconciled after this even when the throws
            // themselves are unchanged; only the per-throw events are skipped.
            if (!this.AreFreeThrowSequencesEqual(registeredFreeThrows, updatedFreeThrows, playerId, teamId, foulId, isFastBreak, newFt1Time.ToDomain()))
            {
                this.HandleFreeThrowSequenceEdit(foulId, clockTime, teamId, playerId, updatedFreeThrows, isFastBreak, setId, newSequenceLength, registeredFreeThrows, currentSequenceLength);
            }

            // The set is queried again because the edit may have added or deleted throws, which
            // would leave registeredFreeThrows stale.
            var freeThrows = this.gameActions
                .OfType<FreeThrow>()
                .Where(f => f.SetId == setId)
                .OrderBy(f => f.SequenceNo)
                .ToArray();

            var lastRegisteredFreeThrow = freeThrows.Last();

            // Index 0 is still valid after the edit, because removals only hit positions at or
            // beyond the new length, which is at least 1.
            this.ValidateActionAndBallPossessionRelation(teamId, registeredFreeThrows[0].Id, true);

            this.HandleEditFreeThrowAssists(freeThrows, assistPlayerId);
            this.HandleFreeThrowsRebound(reboundTeamId, lastRegisteredFreeThrow, reboundPlayerId, reboundTime);
            this.HandleFreeThrowsMoving(freeThrows, originalTime);
        }

        /// <summary>
        /// Reconciles the rebound of the set's last throw. A made last throw, or an unspecified
        /// rebound team, means no rebound should exist. Otherwise a rebound is registered, or
        /// edited only when team, time or player differ.
        /// </summary>
        private void HandleFreeThrowsRebound(TeamId reboundTeamId, FreeThrow lastRegisteredFreeThrow, int? reboundPlayerId, ClockTime reboundTime)
        {
            if (reboundTeamId == TeamId.Unspecified || lastRegisteredFreeThrow.Succeeded)
            {
                if (lastRegisteredFreeThrow.Rebound != null)
                {
                    this.DeleteGameAction(lastRegisteredFreeThrow.Rebound);
                }

                // Once a missed last throw has had its rebound removed, the shot-rebound relation
                // is still validated.
                if (!lastRegisteredFreeThrow.Succeeded)
                {
                    this.ValidateShotAndReboundRelation(lastRegisteredFreeThrow);
                }

                return;
            }

            var reboundActionTime = lastRegisteredFreeThrow.Period.GetActionTime(reboundTime);
            if (lastRegisteredFreeThrow.Rebound == null)
            {
                this.PublishEvent(
                    new ReboundRegisteredEvent(
                        this.Id,
                        this.NextActionNo(),
                        reboundActionTime,
                        lastRegisteredFreeThrow.Id,
                        reboundTeamId,
                        reboundPlayerId));
            }
            else if (lastRegisteredFreeThrow.Rebound.DoAttributesDiffer(reboundTeamId, reboundActionTime.ToDomain(), reboundPlayerId))
            {
                this.PublishEvent(
                    new ReboundEditedEvent(
                        this.Id,
                        lastRegisteredFreeThrow.Rebound.Id,
                        reboundActionTime,
                        lastRegisteredFreeThrow.Id,
                        reboundTeamId,
                        reboundPlayerId));
            }

            this.CheckPlayerOnCourt((UserRebound)lastRegisteredFreeThrow.Rebound);
            this.ValidateShotAndReboundRelation(lastRegisteredFreeThrow);
        }

        /// <summary>
        /// Walks positions up to the larger of the old and new lengths. Where both exist it edits;
        /// past the old length it adds; past the new length it deletes the throw and its
        /// descendants. It also relinks the foul's awarded count and sets the flags.
        /// </summary>
        private void HandleFreeThrowSequenceEdit(int? foulId, ClockTime clockTime, TeamId freeThrowTeamId, int playerId, bool[] updatedFreeThrows, bool isFastBreak, Guid setId, int newSequenceLength, FreeThrow[] registeredFreeThrows, int currentSequenceLength)
        {
            // The shooter must be active on the team before any event is published.
            this.GetTeam(freeThrowTeamId).CheckPlayerIsActive(playerId);

            GameAction relatedAction = null;
            // A foul id that is not found, or that names an action other than a Foul, leaves
            // relatedFoul null, so all the foul-specific steps below are skipped without error.
            if (foulId.HasValue && this.gameActions.TryGetItem(foulId.Value, out relatedAction) &&
                relatedAction.OccuredAfter(clockTime.GameTime))
            {
                EnumExtensions.Throw(ErrorCode.FreeThrowCannotBeRegisteredPriorFoul, Resources.FreeThrowCannotBeRegisteredPriorFoul);
            }

            var relatedFoul = relatedAction as Foul;
            var lastRegisteredFreeThrow = registeredFreeThrows.OrderBy(f => f.SequenceNo).Last();

            // Update the amount of FTs awarded for this foul
            if (relatedFoul != null && relatedFoul.AwardedFreeThrowCount != newSequenceLength)
            {
                this.PublishEvent(new FoulAwardedWithFreeThrowsEvent(this.Id, clockTime.ActualTimeUtc, relatedFoul.Id, newSequenceLength, raisedByFreeThrowEdit: true));
            }

            if (foulId != lastRegisteredFreeThrow.FoulId)
            {
                if (lastRegisteredFreeThrow.FoulId != null)
                {
                    // When the set is moved to another foul, or unlinked, the foul it was linked
                    // to before drops to zero awarded throws. raisedByFreeThrowEdit keeps the throws themselves.
                    this.PublishEvent(new FoulAwardedWithFreeThrowsEvent(this.Id, clockTime.ActualTimeUtc, lastRegisteredFreeThrow.FoulId.Value, 0, raisedByFreeThrowEdit: true));
                }
            }

            var newFt1Time = registeredFreeThrows[0].Period.GetActionTime(clockTime);

            // Example: 2 stored and 3 new gives a loop of 3, where positions 0 and 1 are edited
            // and position 2 is added. 3 stored and 1 new gives edit at 0 and removal at 1 and 2.
            var sequenceCurrentUpdatedLength = Math.Max(updatedFreeThrows.Length, currentSequenceLength);

            bool isReboundTeam = false;
            bool isOppositeReboundTeam = false;
            if (relatedFoul != null)
            {
                // When the fouling team is the shooting team, every throw gets the
                // InvalidFreeThrowTeam flag. When the teams differ and the set was flagged before,
                // the flag is cleared.
                isReboundTeam = relatedFoul.Team.Id == freeThrowTeamId;
                isOppositeReboundTeam = relatedFoul.Team.Id != freeThrowTeamId && registeredFreeThrows[0].IsFlagSet(GameActionFlag.InvalidFreeThrowTeam);
            }

            // All three statistic flags are computed once and applied to every throw in the set;
            // each is also gated by a license option.
            var isFastBreakValue = ShouldSetFastBreak(isFastBreak);
            var secondChancePoints = ShouldSetSecondChancePoints(IsSecondChanceOpportunity(freeThrowTeamId, lastRegisteredFreeThrow.Period, relatedFoul, true));
            var fromTurnover = ShouldSetPointsFromTurnover(IsPointsFromTurnoverOpportunity(freeThrowTeamId, lastRegisteredFreeThrow.Period, relatedFoul, true));

            for (int i = 0; i < sequenceCurrentUpdatedLength; i++)
            {
                // SequenceNo is 1-based, while i indexes both arrays from 0.
                int sequenceNo = i + 1;
                bool succeeded;

                if (i < currentSequenceLength && i < newSequenceLength)
                {
                    // Edit existing free throw
                    succeeded = updatedFreeThrows[i];
                    // Every edited throw receives the new first-throw time and the new sequence
                    // length, not just the throw whose outcome changed.
                    this.PublishEvent(
                        new FreeThrowEditedEvent(
                            this.Id,
                            registeredFreeThrows[i].Id,
                            newFt1Time,
                            foulId,
                            newSequenceLength,
                            sequenceNo,
                            freeThrowTeamId,
                            playerId,
                            succeeded,
                            setId,
                            secondChancePoints,
                            fromTurnover,
                            isFastBreakValue));

                    if (isReboundTeam)
                    {
                        this.FlagGameAction(registeredFreeThrows[i], GameActionFlag.InvalidFreeThrowTeam);
                    }

                    if (isOppositeReboundTeam)
                    {
                        this.UnflagGameAction(registeredFreeThrows[i], GameActionFlag.InvalidFreeThrowTeam);
                    }

                    // If sequence is incremented by agent, any remaining (double, autorebound) rebounds are deleted
                    if (currentSequenceLength < newSequenceLength)
                    {
                        if (registeredFreeThrows[i].Rebound != null)
                        {
                            this.DeleteGameAction(registeredFreeThrows[i].Rebound);
                        }
                    }

                    // Linking to a foul clears the not-linked flag, and an unlinked set is flagged
                    // on every throw; this keeps the flag in step with foulId.
                    if (foulId.HasValue)
                    {
                        this.UnflagGameAction(registeredFreeThrows[i], GameActionFlag.FreeThrowNotLinkedToFoul);
                    }
                    else
                    {
                        this.FlagGameAction(registeredFreeThrows[i], GameActionFlag.FreeThrowNotLinkedToFoul);
                    }
                    // This may create, keep or delete the throw's own rebound, depending on its
                    // new outcome and its place in the sequence.
                    var lastRecalculatedFreeThrow = this.OnFreeThrowAddedOrUpdated(registeredFreeThrows[i].Id);

                    // If the sequence is shortened we have to make sure the rebound of last  edited free throw (now the new last one) is updated/created
                    if (newSequenceLength < currentSequenceLength)
                    {
                        // When the set shrinks, the throw at the new final index becomes the last
                        // throw, so later added positions (none here) and the caller's rebound
                        // logic refer to it.
                        if (i == (newSequenceLength - 1))
                        {
                            lastRegisteredFreeThrow = lastRecalculatedFreeThrow;
                        }
                    }
                }
                else if (i >= currentSequenceLength && i < newSequenceLength)
                {
                    // Add free throw(s)
                    var previousActionId = lastRegisteredFreeThrow.Id;
                    var freeThrowId = this.NextActionNo();

                    succeeded = updatedFreeThrows[i];

                    // With no primary action after the predecessor, the throw is appended as a
                    // registration; otherwise it is inserted directly after the predecessor so
                    // later actions keep their place.
                    if (this.gameActions.NextPrimary(this.gameActions[previousActionId]) == null)
                    {
                        this.PublishEvent(
                            new FreeThrowRegisteredEvent(
                                this.Id,
                                freeThrowId,
                                newFt1Time,
                                foulId,
                                newSequenceLength,
                                sequenceNo,
                                freeThrowTeamId,
                                playerId,
                                succeeded,
                                setId,
                                secondChancePoints,
                                fromTurnover,
                                isFastBreakValue));
                    }
                    else
                    {
                        var gameActionId = new GameActionRelativePosition(previousActionId, RelativeOrder.After);

                        this.PublishEvent(
                            new FreeThrowInsertedEvent(
                                this.Id,
                                freeThrowId,
                                gameActionId,
                                newFt1Time,
                                foulId,
                                newSequenceLength,
                                sequenceNo,
                                freeThrowTeamId,
                                playerId,
                                succeeded,
                                setId,
                                secondChancePoints,
                                isFastBreakValue,
                                fromTurnover));
                    }

                    if (isReboundTeam)
                    {
                        this.FlagGameAction(freeThrowId, GameActionFlag.InvalidFreeThrowTeam);
                    }

                    if (!foulId.HasValue)
                    {
                        this.FlagGameAction(freeThrowId, GameActionFlag.FreeThrowNotLinkedToFoul);
                    }

                    // The new throw becomes the predecessor for the next added position.
                    lastRegisteredFreeThrow = this.OnFreeThrowAddedOrUpdated(freeThrowId);
                }
                else
                {
                    // Remove free throw
                    foreach (var subAction in registeredFreeThrows[i].GetDescendants())
                    {
                        this.DeleteGameAction(subAction);
                    }

                    this.DeleteGameAction(registeredFreeThrows[i]);
                }
            }
        }

        /// <summary>
        /// Returns true only when lengths match and no stored throw differs in foul, fast break,
        /// player, team or outcome. Every throw is compared against the same new first-throw time.
        /// </summary>
        private bool AreFreeThrowSequencesEqual(FreeThrow[] registeredFreeThrows, bool[] newFreeThrows, int? playerId, TeamId teamId, int? foulId, bool isFastBreak, GameTime gameTime)
        {
            if (registeredFreeThrows.Length != newFreeThrows.Length)
            {
                return false;
            }

            for (int i = 0; i < registeredFreeThrows.Length; i++)
            {
                var registeredFreeThrow = registeredFreeThrows[i];
                var succeeded = newFreeThrows[i];

                if (registeredFreeThrow.DoAttributesDiffer(foulId, isFastBreak, playerId, succeeded, teamId, gameTime))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Moves the whole set as one block when the first throw's in-game time changed. The search
        /// direction is later when the new time is greater than the original. actionsToSkip equals
        /// the set size so that the set's own throws are not picked as the anchor.
        /// </summary>
        private void HandleFreeThrowsMoving(FreeThrow[] freeThrows, TimeSpan originalTime)
        {
            var freeThrow = freeThrows[0];

            if (freeThrow.GameTime.InGameTime == originalTime)
            {
                return;
            }

            var freeThrowIds = freeThrows.Select(f => f.Id).ToArray();

            var moveAfter = this.gameActions.GetPreviousForMoving(
                freeThrow.Id,
                freeThrow.GameTime,
                freeThrow.GameTime.InGameTime > originalTime, actionsToSkip: freeThrowIds.Length);
            var currentPreviousPrimary = this.gameActions.PreviousPrimary(this.gameActions[freeThrow.Id]);

            // A null anchor, or one that is already the preceding primary action, means the set is
            // already in place, so no move event is published.
            if (!(moveAfter is null || moveAfter == currentPreviousPrimary))
            {
                this.PublishEvent(new GameActionsMovedEvent(this.Id, DateTime.UtcNow, moveAfter.Id, freeThrowIds, false));
            }
        }

        /// <summary>
        /// Keeps at most one assist per set, always on the first made throw. No assist, or a
        /// single-throw set, removes every assist. Example: outcomes miss, make, make put the
        /// assist on the second throw and drop any assist on the others.
        /// </summary>
        private void HandleEditFreeThrowAssists(FreeThrow[] freeThrows, int? assistPlayerId)
        {
            if (!assistPlayerId.HasValue || freeThrows.Length == 1)
            {
                foreach (var freeThrow in freeThrows)
                {
                    if (freeThrow.Assist != null)
                    {
                        this.PublishEvent(new GameActionRemovedEvent(this.Id, freeThrow.Assist.Id));
                    }
                }

                return;
            }

            var awardedFreeThrow = freeThrows.FirstOrDefault(ft => ft.Succeeded);
            // When no throw in the set was made, the method returns without adding, editing or
            // removing any assist.
            if (awardedFreeThrow == null)
            {
                return;
            }

            var remainingFts = freeThrows.Except(new[] { awardedFreeThrow });

            if (awardedFreeThrow.Assist == null)
            {
                this.PublishEvent(new AssistRegisteredEvent(this.Id, this.NextActionNo(), awardedFreeThrow.Id, assistPlayerId.Value));
            }
            else if (awardedFreeThrow.Assist.DoesPlayerDiffer(assistPlayerId))
            {
                this.PublishEvent(new AssistEditedEvent(this.Id, awardedFreeThrow.Assist.Id, assistPlayerId.Value));
            }

            foreach (var freeThrow in remainingFts)
            {
                if (freeThrow.Assist != null)
                {
                    this.PublishEvent(new GameActionRemovedEvent(this.Id, freeThrow.Assist.Id));
                }
            }
        }

        /// <summary>
        /// Aligns a foul's awarded count with the throws actually linked to it. Example: 3 awarded
        /// and 2 registered sets the count to 2 and republishes both throws with sequence length 2.
        /// </summary>
        public void FinishFreeThrowSequence(int foulId)
        {
            var foul = this.GetGameAction<Foul>(foulId);
            // This collects throws by FoulId across all sets and keeps collection order, not
            // SequenceNo order.
            var freeThrows = this.gameActions.OfType<FreeThrow>().Where(a => a.FoulId == foulId).ToArray();

            if (foul.AwardedFreeThrowCount == freeThrows.Length)
            {
                return;
            }

            // raisedByFreeThrowEdit is false here, unlike in the edit path.
            this.PublishEvent(new FoulAwardedWithFreeThrowsEvent(this.Id, DateTime.UtcNow, foulId, freeThrows.Length, raisedByFreeThrowEdit: false));

            // A single remaining throw may not carry an assist, matching the rule in
            // HandleEditFreeThrowAssists.
            if (freeThrows.Length == 1 && freeThrows[0].Assist != null)
            {
                this.PublishEvent(new GameActionRemovedEvent(this.Id, freeThrows[0].Assist.Id));
            }

            foreach (var freeThrow in freeThrows)
            {
                // The stored in-game and actual times are rebuilt into a ClockTime so that each
                // throw keeps its own time. Only the sequence length changes.
                var registeredTime = freeThrow.Period.GetActionTime(new ClockTime(freeThrow.GameTime.InGameTime, freeThrow.GameTime.ActualTimeUtc));
                this.PublishEvent(new FreeThrowEditedEvent(
                    this.Id, 
                    freeThrow.Id, 
                    registeredTime, 
                    foulId, 
                    freeThrows.Length, 
                    freeThrow.SequenceNo, 
                    freeThrow.Team.Id, 
                    freeThrow.PlayerId.GetValueOrDefault(), 
                    freeThrow.Succeeded, 
                    freeThrow.SetId, 
                    freeThrow.IsSecondChance,
                    freeThrow.IsFromTurnover,
                    freeThrow.IsFastBreak));
            }

            var lastFreeThrow = freeThrows.LastOrDefault();

            if (lastFreeThrow == null || lastFreeThrow.Rebound == null)
            {
                return;
            }

            // The rebound of the throw last in collection order is removed, and no replacement is
            // registered here.
            this.PublishEvent(new GameActionRemovedEvent(this.Id, lastFreeThrow.Rebound.Id));
        }

        /// <summary>
        /// Applies an edit to the stored throw. A null FoulId clears both the id and the Foul
        /// reference. Null second-chance or turnover values leave the current flags as they are,
        /// instead of clearing them.
        /// </summary>
        private void ApplyEvent(FreeThrowEditedEvent @event)
        {
            var freeThrow = this.GetGameAction<FreeThrow>(@event.GameActionId);
            Foul foul = null;
            if (@event.FoulId.HasValue)
            {
                foul = this.GetGameAction<Foul>(@event.FoulId.Value);
            }

            freeThrow.SetGameClockTime(@event.GameTime.GameTime);
            freeThrow.SequenceLength = @event.SequenceLength;
            freeThrow.Succeeded = @event.Succeeded;
            freeThrow.FoulId = @event.FoulId;
            freeThrow.SetTeam(this.GetTeam(@event.TeamId));
            freeThrow.PlayerId = @event.PlayerId;
            freeThrow.IsFastBreak = @event.IsFastBreak;
            freeThrow.Foul = foul;

            if (@event.SecondChancePoints.HasValue)
            {
                freeThrow.IsSecondChance = @event.SecondChancePoints.Value;
            }

            if (@event.PointsFromTurnover.HasValue)
            {
                freeThrow.IsFromTurnover = @event.PointsFromTurnover.Value;
            }
        }

        /// <summary>
        /// Reconciles one throw's own rebound after it was added or edited, then returns the throw.
        /// A missed non-last throw gets an automatic dead-ball rebound when the license allows it.
        /// A made throw loses any rebound. A last throw loses only an automatic rebound, and a user
        /// rebound on it is kept.
        /// </summary>
        private FreeThrow OnFreeThrowAddedOrUpdated(int freeThrowId)
        {
            var freeThrow = this.GetGameAction<FreeThrow>(freeThrowId);
            this.CheckPlayerOnCourt(freeThrow);

            if (!freeThrow.Succeeded && freeThrow.Rebound == null && !freeThrow.IsLastInSequence() && this.licenseOptions.ApplyAutoDeadReboundsForFreeThrows)
            {
                this.PublishEvent(new FreeThrowAutoReboundRegisteredEvent(this.Id, this.NextActionNo(), freeThrowId));

                return freeThrow;
            }

            if (freeThrow.Rebound == null)
            {
                return freeThrow;
            }

            if (freeThrow.Succeeded)
            {
                this.DeleteGameAction(freeThrow.Rebound);

                return freeThrow;
            }

            // A missed throw that is not last and already has a rebound keeps it unchanged.
            if (!freeThrow.IsLastInSequence())
            {
                return freeThrow;
            }

            if (freeThrow.Rebound is FreeThrowAutoRebound)
            {
                this.DeleteGameAction(freeThrow.Rebound);

                return freeThrow;
            }

            return freeThrow;
        }

        /// <summary>
        /// A throw counts as fast-break only when both the caller requests it and the license
        /// includes free throws in fast-break points.
        /// </summary>
        private bool ShouldSetFastBreak(bool isFastBreak)
        {
            return isFastBreak && this.licenseOptions.IncludeFreeThrowsAsFastBreakPoints;
        }

        private bool ShouldSetPointsFromTurnover(bool fromTurnover)
        {
            return fromTurnover && this.licenseOptions.IncludeFreeThrowsAsPointsFromTurnovers;
        }

        private bool ShouldSetSecondChancePoints(bool secondChancePoints)
        {
            return secondChancePoints && this.licenseOptions.IncludeFreeThrowsAsSecondChancePoints;
        }

        /// <summary>
        /// Looks at the last possession-changing action before actionFrom. It returns true only
        /// when that action is a shot in the same period whose rebound is a non-automatic offensive
        /// rebound by teamId. In the free-throw case, it also returns true when a same-team shot
        /// was already second chance.
        /// </summary>
        private bool IsSecondChanceOpportunity(TeamId teamId, Period period, GameAction actionFrom = null, bool freeThrow = false)
        {
            var previousAction = this.GetPreviousPossessionChangingAction(actionFrom, false);

            if(Equals(previousAction, null) || previousAction.Period.Number != period.Number)
            {
                return false;
            }

            var previousShot = previousAction as Shot;

            if(Equals(previousShot, null))
            {
                return false;
            }

            if(previousShot.Team.Id == teamId && freeThrow && previousShot.IsSecondChance)
            {
                return true;
            }

            // A missing, defensive or automatic rebound on the previous shot means the possession
            // did not come from an offensive rebound.
            if(Equals(previousShot.Rebound, null) || previousShot.Rebound.IsDefensive || previousShot.Rebound is FreeThrowAutoRebound)
            {
                return false;
            }

            return teamId == previousShot.Rebound.Team.Id;
        }
    }
}
