/*
 * Handles free throw commands and events for the fixture aggregate. Command methods (set result,
 * insert, edit, flag) validate input and publish event DTOs. The ApplyEvent handlers turn those
 * events into FreeThrow game actions or change their state. Free throws awarded together share a
 * SetId and are ordered by SequenceNo; helpers re-read the set by that id after each change. After
 * publishing an insert, the code looks the new free throw up by its id, so it relies on the
 * published event having been applied by then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
// ReSharper disable RedundantNullableFlowAttribute
using JetBrains.Annotations;
using QuadeTra.LiveStats.Basketball.Domain.GameActions;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;
using Foul = QuadeTra.LiveStats.Basketball.Domain.GameActions.Foul;
using QuadeTra.LiveStats.Basketball.Domain.Properties;


namespace QuadeTra.LiveStats.Basketball.Domain
{
    public sealed partial class Fixture : AggregateRoot<string>
    {
        /// <summary>
        /// Builds a FreeThrow from a registered event and appends it to the action list with
        /// AddGameAction; inserted free throws instead go through InsertGameAction at a relative
        /// position.
        /// </summary>
        private void ApplyEvent(FreeThrowRegisteredEventDto @event)
        {
            var team = GetTeam(@event.TeamId);
            // The foul becomes the justification action only when the event carries a FoulId;
            // otherwise the free throw is built without one.
            Foul? foul = null;
            if (@event.FoulId.HasValue)
            {
                foul = GetGameAction<Foul>(@event.FoulId.Value);
            }

            // PlayerId is passed through as nullable here, while the insert handler requires a
            // value.
            var freeThrow = new FreeThrow(
                @event.GameActionId,
                @event.GameTime.ToDomain(),
                team,
                @event.PlayerId,
                @event.ShotSequenceNo,
                @event.SequenceLength,
                @event.Succeeded,
                @event.FoulId,
                setId: @event.SetId,
                justificationAction: foul)
            {
                IsFastBreak = @event.IsFastBreak,
                IsSecondChance = @event.SecondChancePoints,
                IsFromTurnover = @event.PointsFromTurnover
            };

            AddGameAction(freeThrow);
        }

        // setResult
        internal void SetFreeThrowResult(int freeThrowId, bool succeeded, long? assistPlayerId)
        {
            // Runs before any lookup, so a fixture that cannot accept game actions fails before
            // the free throw id is checked.
            CheckCanRegisterGameActions();

            var freeThrow = GetGameAction<FreeThrow>(freeThrowId);

            // An unchanged result publishes nothing, so no assist, rebound or possession
            // recalculation happens either.
            if (freeThrow.Succeeded == succeeded)
            {
                return;
            }

            // True only for the first attempt of a one-and-one with a known shooter; the shooter
            // check lets PlayerId!.Value below succeed. In a one-and-one the result of the first
            // attempt decides whether a second one follows, so this correction is published as a
            // full edit event rather than a plain result update.
            var isCorrectionOfFollowingFreeThrow = freeThrow.Foul?.AwardedFreeThrowCount == AwardedFreeThrows.OneAndOne && freeThrow.SequenceNo == 1 && freeThrow.PlayerId.HasValue;

            if (isCorrectionOfFollowingFreeThrow)
            {
                // The edit event rebuilds the time info from the stored period and times and
                // passes sequence number 1 and length 1, keeping team, player, set and qualifiers
                // unchanged.
                PublishEvent(new FreeThrowEditedEventDto(Id, freeThrowId,
                    new GameActionTimeInfoDto(new PeriodInfoDto(freeThrow.GameTime.Period.Number, freeThrow.GameTime.Period.Length, freeThrow.GameTime.Period.IsOvertime), freeThrow.GameTime.InGameTime, freeThrow.GameTime.ActualTimeUtc),
                    freeThrow.FoulId,
                    1, 1, freeThrow.Team.Id, freeThrow.PlayerId!.Value, succeeded, freeThrow.SetId,
                    freeThrow.IsSecondChance, freeThrow.IsFromTurnover, freeThrow.IsFastBreak
                ));
            }
            else
            {
                PublishEvent(new FreeThrowResultUpdatedEventDto(Id, freeThrowId, succeeded));
            }

            // Called after the event is published, so it sees the new Succeeded value.
            OnFreeThrowAddedOrUpdated(freeThrowId);

            ValidatePreviousShotAndReboundRelation();
            // Re-runs the set's assist rules with the new result, since the made attempt that
            // carries the assist may have changed.
            HandleFreeThrowSetAssist(freeThrow.SetId, assistPlayerId);

            if (isCorrectionOfFollowingFreeThrow)
            {
                // Only a one-and-one correction triggers foul, turnover and possession
                // recalculation from this free throw.
                RecalculateNextFoulPossessionAndTurnover(freeThrow);
                ReCalculatePossession();
            }
        }

        /// <summary>
        /// Reconciles assists in a free throw set so that at most one remains, on the earliest made
        /// attempt and for the given player, publishing a new assist or a no-assist event when none
        /// is left.
        /// </summary>
        private void HandleFreeThrowSetAssist(Guid setId, long? assistPlayerId = null)
        {
            // Sorting by SequenceNo makes FirstOrDefault below pick the earliest made attempt.
            var actions = _gameActions.OfType<FreeThrow>()
                .Where(ft => ft.SetId == setId)
                .OrderBy(ft => ft.SequenceNo)
                .ToArray();

            if (actions.Length == 0)
            {
                return;
            }

            // no assist if single free throw
            if (actions[0].SequenceLength == 1)
            {
                return;
            }

            // Holds the earliest succeeded attempt, or null when every attempt missed.
            var lastMadeFreeThrow = actions.FirstOrDefault(ft => ft.Succeeded);

            foreach (var action in actions)
            {
                // we are dealing with free throw where assist player is specified and therefore no other assists should exist
                if (action.Succeeded || action.Assist is null)
                {
                    var assistMatches = action.Assist is null || action.Assist.PlayerId == assistPlayerId;
                    if (assistMatches && (lastMadeFreeThrow is null || action.Assist is null || action.Id == lastMadeFreeThrow.Id))
                    {
                        continue;
                    }
                }

                // Deletes an assist that sits on a missed attempt, names another player, or sits
                // on a made attempt other than lastMadeFreeThrow.
                DeleteGameAction(action.Assist);
            }

            // A surviving assist already matches the player and the earliest made attempt, so
            // nothing is published.
            if (actions.Any(ft => ft.Assist is not null))
            {
                return;
            }

            // When every attempt missed, neither an assist nor a no-assist event is published.
            if (lastMadeFreeThrow is not null)
            {
                if (assistPlayerId.HasValue)
                {
                    // eg. 2/2, 1/2 free throws. Either no assist was awarded or it was withdrawn
                    PublishEvent(new AssistRegisteredEventDto(Id, NextActionNo(), lastMadeFreeThrow.Id, assistPlayerId.Value));
                }
                else
                {
                    // A made set with no assist player gets an explicit no-assist event on the
                    // earliest made attempt.
                    PublishEvent(new NoAssistAssignedEventDto(Id, lastMadeFreeThrow.Id));
                }
            }
        }
        // applyEvent
        private void ApplyEvent(FreeThrowResultUpdatedEventDto @event)
        {
            // Only the result flag changes; qualifiers, assists and rebounds are handled by the
            // publishing command.
            var freeThrow = GetGameAction<FreeThrow>(@event.GameActionId);
            freeThrow.Succeeded = @event.Succeeded;
        }
        // insertFreeThrows

        /// <param name="awardedFreeThrows">
        ///     FreeThrows that are expected to be awarded.
        ///     This argument is used to find incorrect input, that would otherwise be treated as valid.
        ///     E.g. If caller specifies a single free throw together Two freeThrows is sequence, then when awarded is OneAndOne, we treat it as error
        ///     and when awarded free throws is One or Two, then One and OneAndOne are marked with fault
        /// </param>
        /// <param name="correlationId">
        ///     Some client programs need to be able to find Fouls or free throws without knowing the id. Client programs can use CorrelationId to identify Foul or Free throw.
        ///     Primary use case is that client program can need to know the id of the foul or free throw they insert so they can use it for correlationId in free throws or foul they insert immediately after
        /// </param>
        internal void InsertFreeThrows(GameActionRelativePosition position, int? foulId, InsertTime insertTime, TeamIdDto teamId, long playerId, bool[] freeThrows, bool isFastBreak, TeamIdDto reboundTeamId, long? reboundPlayerId, [CanBeNull] ClockTime reboundTime, long? assistPlayerId, Guid correlationId, bool isDeadBallRebound, AwardedFreeThrows awardedFreeThrows)
        {
            // Checks run in this order: permission, insert time, anchor action lookup, clock
            // validation, count range and awarded-pattern match, all before any event is
            // published.
            CheckCanInsertOrEditGameActions();
            if (insertTime == null) throw new ArgumentNullException(nameof(insertTime));
            var gameAction = GetGameAction(position.GameActionId);
            if (GameRuleset.Game.IsGameTimeRequired)
            {
                // When game time is required, a missing clock value is rejected before the
                // inserted time is checked against the anchor action.
                if (insertTime.ClockTime.GameTime == null) throw new ArgumentNullException("insertTime.ClockTime.GameTime");
                ValidateInsertedActionTime(gameAction, position.Order, insertTime);
            }

            // Allows one to three attempts; the awarded-pattern check below narrows this further.
            if (freeThrows.Length is < 1 or > 3)
            {
                throw ErrorCode.CannotAwardNumberOfFreeThrowsOutsideValidRange.Exception(Resources.CannotAwardNumberOfFreeThrowsOutsideValidRange);
            }

            ValidateFreeThrowsSequenceAndAwardedFreeThrows(freeThrows, awardedFreeThrows);

            Foul? foul = null;
            if (foulId.HasValue)
            {
                foul = GetGameAction<Foul>(foulId.Value);
            }

            // A foul may own only one free throw set, so inserting for a foul that already has
            // free throws is rejected.
            if (foulId.HasValue && _gameActions.OfType<FreeThrow>().Any(f => f.FoulId == foulId))
                throw ErrorCode.CannotInsertFreeThrowsIfFreeThrowsAlreadyExist.Exception(Resources.CannotInsertFreeThrowsIfFreeThrowsAlreadyExist);

            if (foul != null)
            {
                // The foul's awarded count is published before the free throws themselves, derived
                // from awardedFreeThrows through GetFreeThrowCount.
                var freeThrowCount = GetFreeThrowCount(awardedFreeThrows, out var free);
                PublishEvent(new FoulAwardedWithFreeThrowsEventDto(Id, foulId!.Value, freeThrowCount, free, false, true));
            }

            var team = GetTeam(teamId);

            // Validates shooter, team and foul before any free throw event is published.
            FreeThrow.ValidateFreeThrow(foul, null, playerId, team);

            var isSecondChancePoints = false;
            var isPointsFromTurnover = false;

            // The primary action just before the insertion point: the anchor itself when inserting
            // after it, otherwise the primary action preceding the anchor.
            var pp =
                position.Order == RelativeOrderDto.After
                    ? gameAction
                    : _gameActions.PreviousPrimary(gameAction);

            // Points-from-turnover is evaluated when there is no foul or the foul is neither
            // offensive nor delay; for those two types it stays false.
            if (foul is null or {FoulType: not (ActionSubtypeDto.Offensive or ActionSubtypeDto.Delay)})
            {
                isPointsFromTurnover = IsPointsFromTurnoverOpportunity(team.Id, insertTime.Period, pp, true);
                isPointsFromTurnover = ShouldSetPointsFromTurnover(isPointsFromTurnover);
            }

            // Despite its name, after the loop this holds the id of the last inserted free throw,
            // since each iteration overwrites it.
            int? firstFreeThrowId = null;
            {
                isFastBreak = ShouldSetFastBreak(isFastBreak);

                {
                    // The same second-chance, fast-break and turnover qualifiers are computed once
                    // and stamped on every attempt in the set.
                    var secondChancePoints = IsSecondChanceOpportunity(team.Id, insertTime.Period, pp, true);
                    isSecondChancePoints = ShouldSetSecondChancePoints(secondChancePoints);
                }
            }

            for (var freeThrowNumber = 1; freeThrowNumber <= freeThrows.Length; freeThrowNumber++)
            {
                var shotSucceeded = freeThrows[freeThrowNumber - 1];
                // Each attempt gets a fresh action number, taken before the event that creates it.
                firstFreeThrowId = NextActionNo();
                PublishEvent(new FreeThrowInsertedEventDto(Id, firstFreeThrowId.Value, position.ToDto(), insertTime.GetActionTime(), foulId,
                    freeThrows.Length, freeThrowNumber, team.Id, playerId, shotSucceeded, correlationId, isSecondChancePoints, isFastBreak, isPointsFromTurnover));
 
                // Matches the earliest made attempt. Example: [false, true, true] gives IndexOf 1,
                // so attempt 2 is marked; with no made attempt IndexOf returns -1, which never
                // equals a number from 1 upward.
                var isLastMadeFt = Array.IndexOf(freeThrows, true) + 1 == freeThrowNumber;
                // A single free throw never receives an assist, matching the single-attempt rule
                // in HandleFreeThrowSetAssist.
                if (assistPlayerId.HasValue && freeThrows.Length > 1 && isLastMadeFt)
                {
                    var freeThrow = GetGameAction<FreeThrow>(firstFreeThrowId.Value);
                    // Checks the assist player on the already-applied free throw before the assist
                    // event is published.
                    freeThrow.CheckAssistCanBeAdded(assistPlayerId.Value);
                    PublishEvent(new AssistRegisteredEventDto(Id, NextActionNo(), firstFreeThrowId.Value, assistPlayerId.Value));
                }
                OnFreeThrowAddedOrUpdated(firstFreeThrowId.Value);
                // Chains the position so the next attempt goes directly after the one just
                // inserted, keeping sequence order.
                position = new GameActionRelativePosition(firstFreeThrowId.Value, RelativeOrderDto.After);
            }

            
            // A rebound is considered only when rebounds are enabled, at least one attempt was
            // inserted and the final attempt missed.
            if (GameRuleset.Game.AreReboundsEnabled && firstFreeThrowId != null && !freeThrows.Last())
            {
                // Rebound team and time are mandatory after a missed last attempt with no foul or
                // a technical foul (player, bench or coach); for other fouls they may be omitted.
                if ((reboundTeamId == TeamIdDto.Unspecified || reboundTime == null) && (foul == null || foul.FoulType.In(ActionSubtypeDto.Technical, ActionSubtypeDto.BenchTechnical, ActionSubtypeDto.CoachTechnical)))
                {
                    throw ErrorCode.ReboundTeamAndTimeMustBeProvidedIfTheFinalFreeThrowWasMissed.Exception(Resources.ReboundTeamAndTimeMustBeProvidedIfTheFinalFreeThrowWasMissed);
                }

                if (reboundTeamId != TeamIdDto.Unspecified && reboundTime != null)
                {
                    // Converts the rebound clock time into an action time within the insert's
                    // period.
                    var ga = insertTime.Period.GetActionTime(reboundTime);
                    // A dead-ball rebound is recorded for any foul type, but only when the rules
                    // enable dead-ball registration.
                    if (isDeadBallRebound)
                    {
                        if (!GameRules.IsDeadBallReboundsRegistrationEnabled)
                        {
                            throw ErrorCode.DeadBallRegistrationIsDisabled.Exception(Resources.DeadBallRegistrationIsDisabled);
                        }

                        PublishEvent(new ReboundRegisteredEventDto(
                            Id,
                            NextActionNo(),
                            ga,
                            firstFreeThrowId.Value,
                            reboundTeamId,
                            reboundPlayerId,
                            isDeadBall: true,
                            false
                        ));
                    }
                    else if (foul == null || foul.FoulType.In(ActionSubtypeDto.Technical, ActionSubtypeDto.BenchTechnical, ActionSubtypeDto.CoachTechnical))
                    {
                        PublishEvent(new ReboundRegisteredEventDto(
                            Id,
                            NextActionNo(),
                            ga,
                            firstFreeThrowId.Value,
                            reboundTeamId,
                            reboundPlayerId,
                            isDeadBall: false,
                            false
                        ));
                    }
                }
            }

            if (firstFreeThrowId.HasValue)
            {
                // Receives the id of the last inserted free throw, from which qualifiers of the
                // following shot are updated.
                UpdateQualifiersForFollowingShot(firstFreeThrowId.Value);
            }
        }

        /// <summary>
        /// Checks that the result pattern fits the awarded type: a one-and-one rejects a lone made
        /// attempt and a two-attempt sequence whose first attempt missed, so [false] and [true, x]
        /// pass; every other type must have exactly the number of attempts GetFreeThrowCount
        /// returns.
        /// </summary>
        private static void ValidateFreeThrowsSequenceAndAwardedFreeThrows([NotNull] bool[] sequence, AwardedFreeThrows awardedFreeThrows)
        {
            if (awardedFreeThrows == AwardedFreeThrows.OneAndOne)
            {
                if (sequence.Length == 1 && sequence[0] == true) throw ErrorCode.FreeThrowSequenceAndAwardedFreeThrowsDoNotMatch.Exception(Resources.FreeThrowSequenceAndAwardedFreeThrowsDoNotMatch);
                if (sequence.Length == 2 && sequence[0] == false) throw ErrorCode.FreeThrowSequenceAndAwardedFreeThrowsDoNotMatch.Exception(Resources.FreeThrowSequenceAndAwardedFreeThrowsDoNotMatch);
            }
            else
            {
                // The free-attempts output is not needed here, so it is discarded.
                var requiredFreeThrows = GetFreeThrowCount(awardedFreeThrows, out _);

                if (requiredFreeThrows != sequence.Length)
                { 
                throw ErrorCode.FreeThrowSequenceAndAwardedFreeThrowsDoNotMatch.Exception(Resources.FreeThrowSequenceAndAwardedFreeThrowsDoNotMatch);
                }
            }
        }
        // insert Event
        private void ApplyEvent(FreeThrowInsertedEventDto @event)
        {

            // Mirrors the registered-event handler, but places the free throw at the event's
            // relative position and requires a player id.
            var team = GetTeam(@event.TeamId);
            Foul? foul = null;
            if (@event.FoulId.HasValue)
            {
                foul = GetGameAction<Foul>(@event.FoulId.Value);
            }

            var freeThrow = new FreeThrow(
                @event.GameActionId,
                @event.GameTime.ToDomain(),
                team,
                @event.PlayerId!.Value,
                @event.ShotSequenceNo,
                @event.SequenceLength,
                @event.Succeeded,
                @event.FoulId,
                setId: @event.SetId,
                justificationAction: foul)
            {
                IsFastBreak = @event.IsFastBreak,
                IsSecondChance = @event.SecondChancePoints,
                IsFromTurnover = @event.PointsFromTurnover
            };

            // Inserts relative to the position carried by the event, which the insert command
            // chains from one attempt to the next.
            InsertGameAction(@event.Position.ToDomain(), freeThrow);
        }

        // edit

        /// <param name="awardedFreeThrows">
        ///     FreeThrows that are expected to be awarded.
        ///     This argument is used to find incorrect input, that would otherwise be treated as valid.
        ///     E.g. If caller specifies a single free throw together Two freeThrows is sequence, then when awarded is OneAndOne, we treat it as error
        ///     and when awarded free throws is One or Two, then One and OneAndOne are marked with fault
        /// </param>
        internal void EditFreeThrows(int? foulId, ClockTime clockTime, TeamIdDto teamId, long playerId, bool[] updatedFreeThrows, bool isFastBreak, TeamIdDto reboundTeamId, long? reboundPlayerId, bool isDeadBallRebound, ClockTime? reboundTime, long? assistPlayerId, Guid setId, AwardedFreeThrows awardedFreeThrows)
        {
            // Unlike insert, the game-time check runs before the permission check.
            if (GameRuleset.Game.IsGameTimeRequired)
            {
                if (clockTime.GameTime == null) throw new ArgumentNullException("clockTime.GameTime");
            }
            CheckCanInsertOrEditGameActions();

            if (updatedFreeThrows.Length is < 1 or > 3)
            {
                throw ErrorCode.CannotAwardNumberOfFreeThrowsOutsideValidRange.Exception(Resources.CannotAwardNumberOfFreeThrowsOutsideValidRange);
            }

            ValidateFreeThrowsSequenceAndAwardedFreeThrows(updatedFreeThrows, awardedFreeThrows);


            // The shooter cannot also be the assist player; a null assistPlayerId never equals
            // playerId, so this passes when no assist is given.
            if (playerId == assistPlayerId)
            {
                throw ErrorCode.AssistCannotBeAwardedForThePlayerWhoMadeTheShot.Exception(Resources.AssistCannotBeAwaredForThePlayerWhoMadeTheShot);
            }

            // Snapshot of the set before editing, used for change detection and the original
            // first-attempt time.
            var existingFreeThrows = _gameActions.OfType<FreeThrow>()
                .Where(f => f.SetId == setId)
                .OrderBy(f => f.SequenceNo)
                .ToArray();

            bool hasChanges = false;
            
            // get it before editing it to be able to determine if actions should be moved automatically
            TimeSpan? firstFreeThrowTimeBeforeEditing;
            // With no existing attempts, any non-empty update counts as a change, and the range
            // check above guarantees one.
            if (existingFreeThrows.Length == 0)
            {
                firstFreeThrowTimeBeforeEditing = null;
                if (updatedFreeThrows.Length != 0)
                {
                    hasChanges = true;
                }
            }
            else
            {
                if (clockTime.GameTime.HasValue)
                {
                    // The new clock time is validated against the first existing attempt.
                    existingFreeThrows[0].ValidateGameClockTime(clockTime.GameTime.Value);
                }

                // Captured before the edit so HandleFreeThrowsMoving can compare the old time with
                // the new one.
                firstFreeThrowTimeBeforeEditing = existingFreeThrows[0].GameTime.InGameTime;

                var actionTime = existingFreeThrows[0].Period.GetActionTime(clockTime);
                // Compares the stored set with the requested attempts, shooter, team, foul,
                // fast-break flag, time and awarded type; only a difference leads to a rebuild.
                hasChanges = !AreFreeThrowSequencesEqual(existingFreeThrows, updatedFreeThrows, playerId, teamId, foulId, isFastBreak, actionTime.ToDomain(), awardedFreeThrows);
            }

            if (hasChanges)
            {
                HandleFreeThrowSequenceEdit(foulId, clockTime, teamId, playerId, updatedFreeThrows, isFastBreak, setId, updatedFreeThrows.Length, existingFreeThrows, existingFreeThrows.Length, awardedFreeThrows);
            }
            
            // Re-queried because the sequence edit may have added, removed or replaced actions in
            // the set.
            var actions = _gameActions.OfType<FreeThrow>()
                .Where(f => f.SetId == setId)
                .OrderBy(f => f.SequenceNo)
                .ToArray();

            // The final attempt in sequence order is used for the rebound and for the foul,
            // possession and turnover recalculation below.
            var lastFreeThrow = actions.Last();
            
            // Assists are reconciled on every edit, even when the sequence itself was unchanged.
            HandleEditFreeThrowAssists(actions, assistPlayerId);

            HandleFreeThrowsRebound(reboundTeamId, lastFreeThrow, reboundPlayerId, isDeadBallRebound, reboundTime);

            // Moving happens only when automatic ordering by game time is enabled and the set
            // existed before the edit.
            if (GameRuleset.Game.ActionsWithGameTimeAutomaticOrderingEnabled && firstFreeThrowTimeBeforeEditing.HasValue)
            {
                HandleFreeThrowsMoving(actions, firstFreeThrowTimeBeforeEditing.Value);
            }
                
            RecalculateNextFoulPossessionAndTurnover(lastFreeThrow);
            ReCalculatePossession();
        }

        private IEnumerable<FreeThrow> GetFreeThrowsInSet(Guid setId) => _gameActions.OfType<FreeThrow>()
            .Where(f => f.SetId == setId)
            .OrderBy(f => f.SequenceNo);

        /// <summary>
        /// Keeps at most one user flag per set, placed on its first attempt; unflagging clears the
        /// user flag from every attempt in the set.
        /// </summary>
        internal void HandleFreeThrowsUserFlag(Guid setId, bool shouldFlag)
        {
            var freeThrows = GetFreeThrowsInSet(setId).ToArray();

            if (freeThrows.Length == 0)
            {
                return;
            }

            // Deferred query, evaluated separately by Any and by the foreach below.
            var flaggedFreeThrows = freeThrows.Where(f => f.IsFlagSet(GameActionFlagDto.User));
            if (shouldFlag)
            {
                // Flagging an already flagged set does nothing, so repeated calls do not add more
                // flags.
                if (flaggedFreeThrows.Any())
                {
                    return;
                }
                FlagGameAction(freeThrows.First(), GameActionFlagDto.User);
            }
            else
            {
                foreach (var freeThrow in flaggedFreeThrows)
                {
                    UnflagGameAction(freeThrow.Id, GameActionFlagDto.User);
                }
            }
        }
    };
}
