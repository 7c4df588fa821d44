/*
 * Records and edits field goals, timeouts, head coach challenges and turnovers as action messages
 * of the match. Most methods either build a new action message or load a stored one by id with
 * GetActionMessage. They then set its clock, team, player, subtype and qualifiers and hand it to
 * an Add or AddEdited method, wrapping the result in an IdMessageBase array. Field goal methods
 * also keep the two team scorers in step with made shots. A field goal edit that changes team or
 * clock re-qualifies the linked rebound and carries the new team and clock to the other linked
 * actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataWarehouse.Extensions;
using QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Models;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.Aggregators
{
    public sealed partial class MatchValue : AggregatedValueBase
    {
        /// <summary>
        /// The stored action keeps its team; the player id is mapped to a player number within that
        /// team's roster, so a team change must happen before allocation for the lookup to use the
        /// right roster.
        /// </summary>
        public IdMessageBase[] AllocateFieldGoalToPlayer(int fieldGoalId, long playerId, DateTime editedTimeUtc)
        {
            var overridden = GetActionMessage(fieldGoalId);
            overridden.PlayerId = GetPlayerPno(overridden.TeamNumber, playerId);

            return Wrap([
                AddEditedActionMessage(overridden, editedTimeUtc, fieldGoalId)
            ]);
        }

        /// <summary>
        /// Only the team number changes here; player, scorers, rebound and linked actions are left
        /// as they are, unlike EditFieldGoal. The cast relies on TeamIdDto values matching the
        /// stored team numbers.
        /// </summary>
        public IdMessageBase[] UpdateFieldGoalTeam(int fieldGoalId, TeamIdDto teamId, DateTime editedTimeUtc)
        {
            var overridden = GetActionMessage(fieldGoalId);
            overridden.TeamNumber = (int)teamId;

            return Wrap([
                AddEditedActionMessage(overridden, editedTimeUtc, fieldGoalId, systemEdit: false)
            ]);
        }

        public IdMessageBase[] AssignFieldGoalShotType(int gameActionId, ShotTypeDto shotType, bool isFastBreak, DateTime editedTimeUtc)
        {
            var overridden = GetActionMessage(gameActionId);
            overridden.SubType = shotType.ToDwhSubType();
            // UpdateQualifier receives the flag whether it is true or false, whereas
            // InsertFieldGoal only calls AddQualifier when a flag is true.
            overridden.UpdateQualifier(ActionQualifier.FastBreak, isFastBreak);

            return Wrap([
                AddEditedActionMessage(overridden, editedTimeUtc, gameActionId)
            ]);
        }

        /// <summary>
        /// The new shot is placed relative to position.GameActionId, and the inserted message is
        /// stamped with the actual time from gameTime.
        /// </summary>
        public IdMessageBase[] InsertFieldGoal(GameActionRelativePositionDto position, int shotId, GameActionTimeInfoDto gameTime, CourtLocationInfoDto location,
            TeamIdDto teamId, long? playerId, bool succeeded, ShotTypeDto shotType, bool secondChancePoints, bool isFastBreak, bool pointsFromTurnover)
        {
            // Any value other than Two is treated as a three-point attempt.
            var actionType = location.Points == ScoringPointsDto.Two ? ActionType.TwoPoints : ActionType.ThreePoints;
            // A WrongBasket shot is stored under the opponent of the submitted team, so its player
            // number is also resolved against that opponent's roster.
            var fieldGoalTeamId = shotType == ShotTypeDto.WrongBasket ? teamId.Opponent() : teamId;
            var shot = CreateInsertedActionMessage(actionType, gameTime, fieldGoalTeamId, position.GameActionId, succeeded);
            shot.SetLocation(location);
            // A null player id, or one that GetPlayerPno cannot resolve to a number, leaves
            // PlayerId at 0 through GetValueOrDefault.
            shot.PlayerId = GetPlayerPno(shot.TeamNumber, playerId).GetValueOrDefault();
            shot.SubType = shotType.ToDwhSubType();
            if (secondChancePoints) shot.AddQualifier(ActionQualifier.SecondChance);
            if (isFastBreak) shot.AddQualifier(ActionQualifier.FastBreak);
            if (pointsFromTurnover) shot.AddQualifier(ActionQualifier.FromTurnover);

            // This must run after the action type is known, because only two-point shots can carry
            // PointsInThePaint.
            ProcessPointsInPaint(shot, location);
            if (succeeded)
            {
                // Only made shots are scored: under shotId, a made two adds 2 and anything else
                // adds 3, to the scorer chosen by the submitted teamId.
                GetTeamScorer((int)teamId).AddShot(shotId, actionType == ActionType.TwoPoints ? 2 : 3);
            }
            return Wrap([
                AddInsertedActionMessage(position, shotId, shot, gameTime.ActualTimeUtc)
            ]);
        }

        /// <summary>
        /// The shot is first removed from both scorers and re-added if made, then every field is
        /// overwritten. The edit returns just the shot message unless team or clock changed, in
        /// which case rebound and linked actions follow.
        /// </summary>
        public IdMessageBase[] EditFieldGoal(int shotId, GameActionTimeInfoDto gameTime, CourtLocationInfoDto location, TeamIdDto teamId, long? playerId,
            bool succeeded, ShotTypeDto shotType, bool isFastBreak, bool? secondChancePoints, bool? pointsFromTurnover)
        {
            var actionType = location.Points == ScoringPointsDto.Two ? ActionType.TwoPoints : ActionType.ThreePoints;
            var overridden = GetActionMessage(shotId);
            // Both flags are computed before the stored fields are overwritten; a null game time
            // compares null with the stored clock.
            var gameTimeEdited = gameTime.GameTime?.ToDwhGameTime() != overridden.Clock;
            var teamEdited = overridden.TeamNumber != (int)teamId;
            var shotChanged = teamEdited || gameTimeEdited;
            // Removing from both scorers clears the shot whichever team held it. For example, a
            // made three edited to a miss is removed and not re-added, and a made two moved to the
            // other team is re-added there.
            _scorer1.RemoveShot(shotId);
            _scorer2.RemoveShot(shotId);

            var team = shotType == ShotTypeDto.WrongBasket ? teamId.Opponent() : teamId;
            if (succeeded)
            {
                GetTeamScorer((int)teamId).AddShot(shotId, actionType == ActionType.TwoPoints ? 2 : 3);
            }
            // A missing game time clears the clock to null.
            overridden.Clock = gameTime.GameTime?.ToDwhGameTime();
            overridden.SetLocation(location);
            overridden.IsSuccessful = succeeded;
            overridden.ActionType = actionType;
            overridden.TeamNumber = (int)team;
            // The player is resolved against the new team, after the wrong-basket adjustment.
            overridden.PlayerId = GetPlayerPno(overridden.TeamNumber, playerId).GetValueOrDefault();
            overridden.SubType = shotType.ToDwhSubType();
            overridden.UpdateQualifier(ActionQualifier.FastBreak, isFastBreak);
            // Null second-chance or from-turnover flags leave those qualifiers as stored; only
            // explicit values update them.
            if (secondChancePoints != null) overridden.UpdateQualifier(ActionQualifier.SecondChance, secondChancePoints.Value);
            if (pointsFromTurnover != null) overridden.UpdateQualifier(ActionQualifier.FromTurnover, pointsFromTurnover.Value);

            // Recomputed after ActionType is updated, so a two-point shot edited into a three
            // loses PointsInThePaint.
            ProcessPointsInPaint(overridden, location);
            var overrideMessage = AddEditedActionMessage(overridden, gameTime.ActualTimeUtc, shotId, systemEdit: false);
            // When neither team nor clock changed, the single shot edit is returned and linked
            // actions are not touched.
            if (shotChanged)
            {
                var overrideMessages = new List<IdMessageBase> { overrideMessage };
                if (teamEdited)
                {
                    // Only the first linked action of type Rebound is re-qualified; if there is
                    // none, the default entry has a null Value and is skipped.
                    var reboundEntry = _gameActionMessages.GetLinkedActionMessages(shotId)
                        .FirstOrDefault(kv => kv.Value.ActionType == ActionType.Rebound);
                    if (reboundEntry.Value != null)
                    {
                        var overriddenRebound = reboundEntry.Value;
                        // The rebound counts as a team rebound when it has no player number, and
                        // as a dead-ball rebound for either dead-ball subtype, both judged against
                        // the edited shot.
                        UpdateReboundQualification(overriddenRebound, overriddenRebound.PlayerId == 0, overriddenRebound.SubType.In(
                            ActionSubtype.OffensiveDeadBall, ActionSubtype.DefensiveDeadBall), overridden);
                        // The rebound edit is stamped with the current time, not the shot's edit
                        // time, and is marked as a system edit, unlike the shot edit.
                        overrideMessages.Add(AddEditedLinkedActionMessage(reboundEntry.Value, _timeProvider.UtcNow(), reboundEntry.Key, systemEdit: true));
                    }
                }
                // The messages are returned in order: shot edit, then rebound edit, then the team
                // and clock updates of the shot's other linked actions.
                var linkedMessages = UpdateLinkedActionTeamAndClockByParent(overridden, shotId);
                overrideMessages.AddRange(linkedMessages);

                return Wrap(overrideMessages.ToArray());
            }
            return Wrap([overrideMessage]);
        }

        /// <summary>
        /// Success is not checked, so missed two-point attempts under the basket or in the paint
        /// are also qualified; a three from InThePaint gets false.
        /// </summary>
        private static void ProcessPointsInPaint(ActionMessage shot, CourtLocationInfoDto location)
        {
            var pointsInThePaint = shot.ActionType == ActionType.TwoPoints
                && location.Area is CourtAreaDto.UnderBasket or CourtAreaDto.InThePaint;
            
            shot.UpdateQualifier(ActionQualifier.PointsInThePaint, pointsInThePaint);
        }

        /// <summary>
        /// A live timeout is always marked successful and gets no blood rule or call review
        /// qualifiers; those are set by InsertTimeout and EditTimeout.
        /// </summary>
        public IdMessageBase[] AddTimeout(int timeoutId, GameActionTimeInfoDto gameTime, ActionSubtypeDto timeoutType, TeamIdDto teamId)
        {
            var timeout = CreateActionMessage(gameTime, ActionType.TimeOut, teamId, true);
            timeout.SubType = timeoutType.ToDwhSubType();

            return Wrap([
                AddActionMessage(timeout, gameTime.ActualTimeUtc, timeoutId)
            ]);
        }

        public IdMessageBase[] InsertTimeout(GameActionRelativePositionDto position, int timeoutId, GameActionTimeInfoDto gameTime, ActionSubtypeDto timeoutType,
            TeamIdDto teamId, bool isBloodRule, bool isCallReview)
        {
            var timeout = CreateInsertedActionMessage(ActionType.TimeOut, gameTime, teamId, position.GameActionId, succeeded: true);
            timeout.SubType = timeoutType.ToDwhSubType();
            if (isBloodRule) timeout.AddQualifier(ActionQualifier.BloodRule);
            if (isCallReview) timeout.AddQualifier(ActionQualifier.CallReview);

            return Wrap([
                AddInsertedActionMessage(position, timeoutId, timeout, gameTime.ActualTimeUtc)
            ]);
        }

        /// <summary>
        /// Clock, team and both qualifiers are rewritten from the arguments; a null game time
        /// clears the clock. Linked actions are not updated here.
        /// </summary>
        public IdMessageBase[] EditTimeout(int timeoutId, GameActionTimeInfoDto gameTime, ActionSubtypeDto timeoutType, TeamIdDto teamId, bool isBloodRule, bool isCallReview)
        {
            var overridden = GetActionMessage(timeoutId);
            overridden.Clock = gameTime.GameTime?.ToDwhGameTime();
            overridden.TeamNumber = (int)teamId;
            overridden.SubType = timeoutType.ToDwhSubType();
            overridden.UpdateQualifier(ActionQualifier.BloodRule, isBloodRule);
            overridden.UpdateQualifier(ActionQualifier.CallReview, isCallReview);

            return Wrap([
                AddEditedActionMessage(overridden, gameTime.ActualTimeUtc, timeoutId, systemEdit: false)
            ]);
        }

        /// <summary>
        /// A challenge is registered without subtype or outcome; AssignHeadCoachChallengeType and
        /// AssignHeadCoachChallengeOutcome fill those in later.
        /// </summary>
        public IdMessageBase[] RegisterHeadCoachChallenge(int gameActionId, GameActionTimeInfoDto gameTime, TeamIdDto teamId)
        {
            var challenge = CreateActionMessage(gameTime, ActionType.HeadCoachChallenge, teamId, true);
            return Wrap([
                AddActionMessage(challenge, gameTime.ActualTimeUtc, gameActionId)
            ]);
        }

        public IdMessageBase[] AssignHeadCoachChallengeType(int gameActionId, DateTime editTimeUtc, HeadCoachChallengeSubTypeDto? type)
        {
            var overridden = GetActionMessage(gameActionId);
            overridden.SubType = type.ToDwhSubType();
            return Wrap([
                AddEditedActionMessage(overridden, editTimeUtc, gameActionId, systemEdit: false)
            ]);
        }

        public IdMessageBase[] AssignHeadCoachChallengeOutcome(int gameActionId, DateTime editTimeUtc, HeadCoachChallengeOutcomeDto outcome)
        {
            var overridden = GetActionMessage(gameActionId);
            // Only Successful counts as accepted; every other outcome sets CoachChallengeRejected
            // and clears CoachChallengeAccepted.
            var accepted = outcome == HeadCoachChallengeOutcomeDto.Successful;
            overridden.UpdateQualifier(ActionQualifier.CoachChallengeAccepted, accepted);
            overridden.UpdateQualifier(ActionQualifier.CoachChallengeRejected, !accepted);

            return Wrap([
                AddEditedActionMessage(overridden, editTimeUtc, gameActionId, systemEdit: false)
            ]);
        }

        /// <summary>
        /// The outcome is mapped to the accepted and rejected qualifiers as in
        /// AssignHeadCoachChallengeOutcome, and AddInsertedActionMessage places the challenge
        /// relative to position.
        /// </summary>
        public IdMessageBase[] InsertHeadCoachChallenge(GameActionRelativePositionDto position, int gameActionId, GameActionTimeInfoDto gameTime,
            TeamIdDto teamId, HeadCoachChallengeSubTypeDto? type, HeadCoachChallengeOutcomeDto outcome)
        {
            var accepted = outcome == HeadCoachChallengeOutcomeDto.Successful;
            var challenge = CreateActionMessage(gameTime, ActionType.HeadCoachChallenge, teamId, true);

            challenge.SubType = type.ToDwhSubType();
            challenge.UpdateQualifier(ActionQualifier.CoachChallengeAccepted, accepted);
            challenge.UpdateQualifier(ActionQualifier.CoachChallengeRejected, !accepted);

            return Wrap([
                AddInsertedActionMessage(position, gameActionId, challenge, gameTime.ActualTimeUtc)
            ]);
        }

        /// <summary>
        /// The edit is stamped with editTimeUtc, not with the actual time inside gameTime, which
        /// only supplies the clock.
        /// </summary>
        public IdMessageBase[] EditHeadCoachChallenge(int gameActionId, GameActionTimeInfoDto gameTime, DateTime editTimeUtc,
            TeamIdDto teamId, HeadCoachChallengeSubTypeDto? type, HeadCoachChallengeOutcomeDto outcome)
        {
            var accepted = outcome == HeadCoachChallengeOutcomeDto.Successful;
            var overridden = GetActionMessage(gameActionId);

            overridden.TeamNumber = (int)teamId;
            overridden.Clock = gameTime.GameTime?.ToDwhGameTime();
            overridden.SubType = type.ToDwhSubType();
            overridden.UpdateQualifier(ActionQualifier.CoachChallengeAccepted, accepted);
            overridden.UpdateQualifier(ActionQualifier.CoachChallengeRejected, !accepted);

            return Wrap([
                AddEditedActionMessage(overridden, editTimeUtc, gameActionId, systemEdit: false)
            ]);
        }

        public IdMessageBase[] SetHeadCoachChallengePeriodTime(int gameActionId, GameActionTimeInfoDto gameTime, DateTime editTimeUtc)
        {
            var challenge = GetActionMessage(gameActionId);
            challenge.Clock = gameTime.GameTime?.ToDwhGameTime();

            return Wrap([
                AddEditedActionMessage(challenge, editTimeUtc, gameActionId, systemEdit: false)
            ]);
        }

        /// <summary>
        /// The stored turnover message is not wrapped here; the returned array comes from
        /// ResumeInterruptedMatch, which receives the new turnover.
        /// </summary>
        public IdMessageBase[] AddTurnover(int turnoverId, GameActionTimeInfoDto gameTime, CourtLocationInfoDto location, TeamIdDto teamId)
        {
            var turnover = CreateActionMessage(gameTime, ActionType.Turnover, teamId, succeeded: true);
            turnover.SetLocation(location);
            AddActionMessage(turnover, gameTime.ActualTimeUtc, turnoverId);

            return ResumeInterruptedMatch(turnover);
        }

        public IdMessageBase[] AllocateTurnover(int gameActionId, long? playerId, DateTime editedTimeActual)
        {
            var turnover = GetActionMessage(gameActionId);
            // A null or unresolved player id sets PlayerId to 0.
            turnover.PlayerId = GetPlayerPno(turnover.TeamNumber, playerId).GetValueOrDefault();

            return Wrap([
                AddEditedActionMessage(turnover, editedTimeActual, gameActionId)
            ]);
        }

        public IdMessageBase[] AssignTurnoverType(int gameActionId, ActionSubtypeDto turnoverType, DateTime editedTimeActual, bool use24SecTurnover)
        {
            var overridden = GetActionMessage(gameActionId);
            // The Team qualifier depends on the player number already stored, so allocating or
            // clearing the player afterwards does not recompute it.
            overridden.UpdateQualifier(ActionQualifier.Team, IsTeamTurnoverQualifier(turnoverType, overridden.PlayerId));
            // A Sec24 turnover maps to the warehouse Sec24 subtype only when use24SecTurnover is
            // set; otherwise, and for every other type, ToDwhSubType decides.
            overridden.SubType = turnoverType == ActionSubtypeDto.Sec24 && use24SecTurnover ? ActionSubtype.Sec24 : turnoverType.ToDwhSubType();

            return Wrap([
                AddEditedActionMessage(overridden, editedTimeActual, gameActionId)
            ]);
        }
    }
}
