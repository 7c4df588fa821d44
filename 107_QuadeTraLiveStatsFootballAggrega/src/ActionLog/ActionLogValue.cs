/*
 * Keeps the ordered play-by-play log of one fixture's game actions and provides the commands that
 * create, edit, insert, move and delete them. Every action lives in one KeyedList keyed by action
 * id, so order and lookup share a single store. The Add methods append to the end of the log, the
 * Insert methods place an action before or after an existing id through InsertGameAction, and the
 * Edit and Assign methods fetch an action by id and overwrite its fields in place. Most incoming
 * GameTime phases pass through EventTranslator before an action is built. Links between actions
 * are kept here as well: ICausable actions point at the action that caused them, and a Var points
 * at its reviewed action while that action points back at the Var.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions;
using QuadeTra.LiveStats.Football.Aggregators.Translators;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Cards;
using QuadeTra.LiveStats.Football.Domain.Events.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.Events.Goals;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;
using QuadeTra.LiveStats.Football.Domain.Events.VideoReviews;
using QuadeTra.LiveStats.Football.Shared;
using Action = QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions.Action;
using Var = QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions.Var;

namespace QuadeTra.LiveStats.Football.Aggregators.ActionLog
{
    /// <summary>
    /// Aggregated value for one fixture's action log; every change goes through the methods below,
    /// and nothing in the class synchronises access to the shared list.
    /// </summary>
    public sealed class ActionLogValue : AggregatedValueBase
    {
        /// <summary>
        /// The single store for all actions: list order is the play-by-play order, and the int key
        /// is the action id used by every lookup, insert anchor and cross-reference.
        /// </summary>
        private readonly KeyedList<int, Action> _gameActions;

        /// <summary>
        /// The log starts empty; FixtureId is stored here and no method in this class reads it.
        /// </summary>
        public ActionLogValue(string fixtureId)
        {
            FixtureId = fixtureId;

            _gameActions = new KeyedList<int, Action>();
        }

        /// <summary>
        /// Walks the actions in the list's own order, which comes from appends, relative inserts
        /// and moves rather than from sorting by game time.
        /// </summary>
        internal IEnumerable<Action> EnumerateActions()
        {
            return _gameActions;
        }

        internal IEnumerable<Action> ReverseEnumerateActions()
        {
            return _gameActions.ReverseEnumerate();
        }

        /// <summary>
        /// Reverse walk that starts at the given action id rather than at the end of the log.
        /// </summary>
        internal IEnumerable<Action> ReverseEnumerateActionsFrom(int fromActionId)
        {
            return _gameActions.ReverseEnumerateFrom(fromActionId);
        }

        /// <summary>
        /// Forward walk that starts at the given action id rather than at the start of the log.
        /// </summary>
        internal IEnumerable<Action> EnumerateActionsFrom(int fromActionId)
        {
            return _gameActions.EnumerateFrom(fromActionId);
        }

        /// <summary>
        /// Typed lookup: the cast throws InvalidCastException when the id names an action of
        /// another type, so every Edit and Assign method that uses it fails here before it changes
        /// any field.
        /// </summary>
        public T GetAction<T>(int id) where T : Action
        {
            return (T) GetAction(id);
        }

        /// <summary>
        /// Lookup for causal links; the action must implement ICausable, or the cast throws.
        /// </summary>
        public ICausable GetCausableAction(int id)
        {
            return (ICausable) GetAction(id);
        }

        /// <summary>
        /// Untyped lookup by id, used wherever any kind of action may be referenced, such as causes
        /// and reviewed actions.
        /// </summary>
        public Action GetAction(int id)
        {
            return _gameActions[id];
        }

        /// <summary>
        /// Reports absence through the return value; used where a referenced action may already
        /// have left the log, such as the old reviewed action of a Var.
        /// </summary>
        public bool TryGetAction(int id, out Action action)
        {
            return _gameActions.TryGetItem(id, out action);
        }

        /// <summary>
        /// The action at the end of list order, which after an insert or move need not be the
        /// latest in game time.
        /// </summary>
        internal Action LastAction => _gameActions.Last;

        public void AddGoal(int goalId, GameTime gameTime, TeamId goalForTeam)
        {
            // The phase is translated into the log's own form, while the time within the phase is
            // stored as given.
            _gameActions.Add(new Goal(goalId, EventTranslator.Translate(gameTime.Phase), gameTime.Time) {GoalForTeam = goalForTeam});
        }

        public void AddGoalScorer(int goalId, TeamId team, int? player)
        {
            // The player id may be null, so a scorer can be recorded when only the team is known.
            GetAction<Goal>(goalId).Scorer = new TeamPlayer(team, player);
        }

        public void AddGoalScoringBodyPart(int goalId, GoalScoringBodyPart eventScoringBodyPart)
        {
            GetAction<Goal>(goalId).ScoringBodyPart = eventScoringBodyPart;
        }

        public void AssignGoalPitchLocation(int goalId, Location location)
        {
            GetAction<Goal>(goalId).ShotTakenFrom = location;
        }

        public void AssignGoalNetSection(int goalId, GoalNetSection goalNetSection, Location locationWithinGoalNetSection)
        {
            var goal = GetAction<Goal>(goalId);
            goal.GoalNetSection = goalNetSection;
            goal.LocationWithinGoalNetSection = locationWithinGoalNetSection;
        }

        public void AddAssist(int goalId, TeamId team, int? player)
        {
            // A null player clears any existing assist even though a team is passed in.
            GetAction<Goal>(goalId).Assist = player.HasValue ? new TeamPlayer(team, player.Value) : null;
        }

        public void AddSecondAssist(int goalId, int? player)
        {
            Goal goal = GetAction<Goal>(goalId);
            // The second assist takes the team of the first assist, so with a player given,
            // AddAssist must already have stored an assist. A null player clears the second assist
            // without reading Assist.
            goal.SecondAssist = player.HasValue ? new TeamPlayer(goal.Assist.TeamId, player.Value) : null;
        }

        /// <summary>
        /// Overwrites every editable goal field; the id and the phase keep their old values because
        /// the edit receives a TimeSpan rather than a GameTime.
        /// </summary>
        public void EditGoal(
            int goalId,
            TimeSpan phaseTime,
            TeamId? goalForTeamId,
            Location pitchLocation,
            TeamId? scorerTeamId,
            int? scorerPlayerId,
            TeamId? assistedByTeamId,
            int? assistedByPlayerId,
            int? secondAssistPlayerId,
            GoalNetSection? goalNetSection,
            Location locationWithinGoalNetSection,
            GoalScoringBodyPart? scoringBodyPart,
            string description)
        {
            Goal goal = GetAction<Goal>(goalId);
            goal.Time = phaseTime;
            goal.ShotTakenFrom = pitchLocation;
            // A missing team becomes the TeamId value 0 rather than keeping the team the goal had
            // before.
            goal.GoalForTeam = goalForTeamId ?? 0;
            // A scorer exists whenever a team is given, even with a null player id; with no team
            // there is no scorer, whatever scorerPlayerId holds.
            goal.Scorer = scorerTeamId switch {
                null => null,
                _ => new TeamPlayer(scorerTeamId.Value, scorerPlayerId)
            };
            // Both assists are cleared first, so an edit that omits them removes the old ones
            // instead of leaving them in place.
            goal.Assist = null;
            goal.SecondAssist = null;
            goal.GoalNetSection = goalNetSection;
            goal.LocationWithinGoalNetSection = locationWithinGoalNetSection;
            goal.Description = description;
            goal.ScoringBodyPart = scoringBodyPart;

            if (assistedByTeamId.HasValue && assistedByPlayerId.HasValue)
            {
                goal.Assist = new TeamPlayer(assistedByTeamId.Value, assistedByPlayerId.Value);
            }

            // The second assist is placed on the assisting team and needs only that team id, so it
            // can be set while the first assist's player is unknown. Example: team given, assist
            // player null, second assist 7 gives Assist null and SecondAssist player 7.
            if (assistedByTeamId.HasValue && secondAssistPlayerId.HasValue)
            {
                goal.SecondAssist = new TeamPlayer(assistedByTeamId.Value, secondAssistPlayerId.Value);
            }
        }

        public void InsertGoal(int goalId,
                               GameTime gameTime,
                               TeamId? goalForTeamId,
                               Location pitchLocation,
                               TeamId? scorerTeamId,
                               int? scorerPlayerId,
                               TeamId? assistedByTeamId,
                               int? assistedByPlayerId,
                               int? secondAssistPlayerId,
                               GoalNetSection? goalNetSection,
                               Location locationWithinGoalNetSection,
                               string description,
                               GoalScoringBodyPart? scoringBodyPart,
                               GameActionRelativePosition position)
        {
            // Builds the goal with the same field rules as EditGoal but from a full GameTime, so
            // the phase is translated, and then places it next to an existing action instead of
            // appending it.
            Goal goal = new Goal(goalId, EventTranslator.Translate(gameTime.Phase), gameTime.Time)
                {
                    GoalForTeam = goalForTeamId ?? 0,
                    ShotTakenFrom = pitchLocation,
                    GoalNetSection = goalNetSection,
                    LocationWithinGoalNetSection = locationWithinGoalNetSection,
                    Scorer = scorerTeamId switch {
                        null => null,
                        _ => new TeamPlayer(scorerTeamId.Value, scorerPlayerId)
                    },
                    Description = description,
                    ScoringBodyPart = scoringBodyPart
                };

            if (assistedByTeamId.HasValue && assistedByPlayerId.HasValue)
            {
                goal.Assist = new TeamPlayer(assistedByTeamId.Value, assistedByPlayerId.Value);
            }

            if (assistedByTeamId.HasValue && secondAssistPlayerId.HasValue)
            {
                goal.SecondAssist = new TeamPlayer(assistedByTeamId.Value, secondAssistPlayerId.Value);
            }

            InsertGameAction(goal, position);
        }

        /// <summary>
        /// Before places the action directly ahead of position.GameActionId; any other order value
        /// places it directly after that id. Every Insert method ends here.
        /// </summary>
        private void InsertGameAction(Action @event, GameActionRelativePosition position)
        {
            if (position.Order == RelativeOrder.Before)
            {
                _gameActions.AddBefore(position.GameActionId, @event);

                return;
            }

            _gameActions.AddAfter(position.GameActionId, @event);
        }

        /// <summary>
        /// Appends a booking and returns the same instance so the caller can keep working with it.
        /// </summary>
        public Booking AddCard(int bookingId, GameTime gameTime, TeamId team, CardType cardType)
        {
            Booking booking = new Booking(bookingId, EventTranslator.Translate(gameTime.Phase), gameTime.Time) {TeamId = team, CardType = cardType};
            _gameActions.Add(booking);

            return booking;
        }

        /// <summary>
        /// Adds a booking that caused an existing action: the booking goes directly before that
        /// action in the log, and the effect action's CausedByAction then points at it. The effect
        /// action must implement ICausable.
        /// </summary>
        public void AddCardCausingAction(int bookingId, GameTime gameTime, TeamId team, CardType cardType, int effectActionId)
        {
            Booking newBooking = new Booking(bookingId, EventTranslator.Translate(gameTime.Phase), gameTime.Time)
            {
                TeamId = team,
                CardType = cardType
            };

            _gameActions.AddBefore(effectActionId, newBooking);

            GetCausableAction(effectActionId).CausedByAction = newBooking;
        }

        /// <summary>
        /// Card type can be corrected after creation without touching the team, reason or player.
        /// </summary>
        public void UpdateCardType(int bookingId, CardType cardType)
        {
            GetAction<Booking>(bookingId).CardType = cardType;
        }

        public void UpdateCardReason(int bookingId, BookingReason bookingReason)
        {
            GetAction<Booking>(bookingId).Reason = bookingReason;
        }

        public void AllocateCardToTeamMember(int bookingId, int teamMemberId)
        {
            GetAction<Booking>(bookingId).TeamMemberId = teamMemberId;
        }

        /// <summary>
        /// Overwrites every editable booking field; a null reason or team member clears the stored
        /// value, and the phase stays as it was.
        /// </summary>
        public void EditBooking(
            int bookingId,
            TeamId teamId,
            CardType cardType,
            BookingReason? bookingReason,
            int? teamMemberId,
            TimeSpan phaseTime)
        {
            Booking booking = GetAction<Booking>(bookingId);
            booking.TeamId = teamId;
            booking.CardType = cardType;
            booking.Reason = bookingReason;
            booking.TeamMemberId = teamMemberId;
            booking.Time = phaseTime;
        }

        /// <summary>
        /// Same field rules as EditBooking, but the phase comes translated from the GameTime and
        /// the booking is placed relative to an existing action.
        /// </summary>
        public void InsertBooking(
            int bookingId,
            GameTime gameTime,
            TeamId teamId,
            int? awardedTeamMemberId,
            CardType cardType,
            BookingReason? bookingReason,
            GameActionRelativePosition position)
        {
            Booking booking = new Booking(bookingId, EventTranslator.Translate(gameTime.Phase), gameTime.Time)
                {
                    TeamId = teamId,
                    CardType = cardType,
                    Reason = bookingReason,
                    TeamMemberId = awardedTeamMemberId
                };

            InsertGameAction(booking, position);
        }

        /// <summary>
        /// Substitutions and goalkeeper changes receive a Phase that is used as given, while most
        /// other actions get theirs by translating a GameTime phase.
        /// </summary>
        public void AddSubstitution(int substitutionId, Phase phase, TimeSpan time, TeamId team, int playerId, bool isOut)
        {
            Substitution substitution = new Substitution(substitutionId, phase, time, team);
            // Only one player is known at creation; it is recorded with its isOut flag, and
            // SetPlayerInSubstitution later adds the other player to the same action.
            substitution.SetPlayer(playerId, isOut);

            _gameActions.Add(substitution);
        }

        public void SetPlayerInSubstitution(int substitutionId, int playerId, bool isOut)
        {
            GetAction<Substitution>(substitutionId).SetPlayer(playerId, isOut);
        }

        /// <summary>
        /// Sets both players directly rather than through SetPlayer, replacing whatever each side
        /// held before.
        /// </summary>
        public void EditSubstitution(int substitutionId, TimeSpan phaseTime, TeamId teamId, int outPlayerId, int inPlayerId)
        {
            Substitution substitution = GetAction<Substitution>(substitutionId);
            substitution.TeamId = teamId;
            substitution.Time = phaseTime;
            substitution.OutPlayerId = outPlayerId;
            substitution.InPlayerId = inPlayerId;
        }

        /// <summary>
        /// Removes one player from the substitution while the action itself stays in the log.
        /// </summary>
        public void DeletePlayerFromSubstitution(int substitutionId, int playerId)
        {
            GetAction<Substitution>(substitutionId).RemovePlayer(playerId);
        }

        /// <summary>
        /// Unlike AddSubstitution, both players are known up front and are set directly.
        /// </summary>
        public void InsertSubstitution(GameActionRelativePosition position,
                                       int substitutionId,
                                       Phase phase,
                                       TimeSpan phaseTime,
                                       TeamId teamId,
                                       int outPlayerId,
                                       int inPlayerId)
        {
            Substitution substitution = new Substitution(substitutionId, phase, phaseTime, teamId)
            {
                OutPlayerId = outPlayerId,
                InPlayerId = inPlayerId
            };

            InsertGameAction(substitution, position);
        }

        /// <summary>
        /// Both goalkeepers are fixed at creation; no method here edits a goalkeeper change, so a
        /// correction means deleting and inserting again.
        /// </summary>
        public void AddGoalkeeperChange(int goalkeeperChangeId, Phase phase, TimeSpan time, TeamId teamId, int newGoalkeeper, int oldGoalKeeper)
        {
            GoalkeeperChange goalkeeperChange = new GoalkeeperChange(goalkeeperChangeId, phase, time, teamId, newGoalkeeper, oldGoalKeeper);
            _gameActions.Add(goalkeeperChange);
        }

        public void InsertGoalKeeperChange(
            int goalkeeperChangeId,
            Phase phase,
            TimeSpan time,
            TeamId teamId,
            int goalKeeperEntering,
            int goalKeeperLeaving,
            GameActionRelativePosition position)
        {
            GoalkeeperChange goalkeeperChange = new GoalkeeperChange(goalkeeperChangeId, phase, time, teamId, goalKeeperEntering, goalKeeperLeaving);

            InsertGameAction(goalkeeperChange, position);
        }

        /// <summary>
        /// A missing id is a silent no-op, so repeating a delete changes nothing.
        /// </summary>
        public void DeleteAction(int actionId)
        {
            if (!_gameActions.TryGetItem(actionId, out var action))
            {
                return;
            }

            // Before removal, an action that can cause others is unlinked from the first ICausable
            // naming it as cause, so that action no longer points at something outside the log.
            if (action is ICausing)
            {
                RemoveCausedAction(actionId);
            }

            _gameActions.Remove(action.Id);
        }

        /// <summary>
        /// The domain location is translated before it is stored; InsertShot and AssignShotLocation
        /// receive a Location that is already in the log's form.
        /// </summary>
        public void AddShot(int shotId, GameTime gameTime, TeamId teamId, Domain.Events.Location location)
        {
            _gameActions.Add(new Shot(shotId, EventTranslator.Translate(gameTime.Phase), gameTime.Time, teamId, EventTranslator.Translate(location)));
        }

        /// <summary>
        /// Allocation is separate from creation because the shot is first recorded with team and
        /// location only.
        /// </summary>
        public void AllocateShotToPlayer(int shotId, int playerId)
        {
            GetAction<Shot>(shotId).PlayerId = playerId;
        }

        public void AssignShotOutcome(int shotId, ShotOutcome outcome)
        {
            GetAction<Shot>(shotId).Outcome = outcome;
        }

        /// <summary>
        /// Zone and the location within it are written together; a null zone can be stored
        /// alongside a location.
        /// </summary>
        public void AssignShotOutcomeZone(int shotId, ShotOutcomeZone? outcomeZone, Location outcomeZoneLocation)
        {
            Shot shot = GetAction<Shot>(shotId);
            shot.OutcomeZone = outcomeZone;
            shot.LocationWithinOutcomeZone = outcomeZoneLocation;
        }

        public void AssignShotLocation(int shotId, Location location)
        {
            GetAction<Shot>(shotId).ShotTakenFrom = location;
        }

        /// <summary>
        /// wasSaved is nullable so the save state can remain unknown, while isTeamSave is always
        /// written.
        /// </summary>
        public void AssignSaveOnShot(int shotId, bool? wasSaved, bool isTeamSave)
        {
            Shot shot = GetAction<Shot>(shotId);
            shot.WasSaved = wasSaved;
            shot.IsTeamSave = isTeamSave;
        }

        /// <summary>
        /// Overwrites every shot field except the phase; the domain location is translated just as
        /// in AddShot.
        /// </summary>
        public void EditShot(int shotId,
                             TeamId teamId,
                             Domain.Events.Location location,
                             int playerId,
                             ShotOutcome outcome,
                             ShotOutcomeZone? outcomeZone,
                             Location locationWithinOutcomeZone,
                             bool? wasSaved,
                             bool isTeamSave,
                             TimeSpan phaseTime)
        {
            Shot shot = GetAction<Shot>(shotId);
            shot.TeamId = teamId;
            shot.PlayerId = playerId;
            shot.Outcome = outcome;
            shot.OutcomeZone = outcomeZone;
            shot.WasSaved = wasSaved;
            shot.IsTeamSave = isTeamSave;
            shot.Time = phaseTime;
            shot.LocationWithinOutcomeZone = locationWithinOutcomeZone;
            shot.ShotTakenFrom = EventTranslator.Translate(location);
        }

        /// <summary>
        /// Builds a complete shot in one step and places it relative to an existing action; the
        /// location is stored without translation.
        /// </summary>
        public void InsertShot(int id,
                                GameTime gameTime,
                                TeamId teamId,
                                GameActionRelativePosition position,
                                Location location,
                                int playerId,
                                ShotOutcome outcome,
                                Location locationWithinOutcomeZone,
                                ShotOutcomeZone? outcomeZone,
                                bool? wasSaved,
                                bool isTeamSave)
        {
            Shot shot = new Shot(id, EventTranslator.Translate(gameTime.Phase), gameTime.Time, teamId, location)
            {
                WasSaved = wasSaved,
                Outcome = outcome,
                PlayerId = playerId,
                LocationWithinOutcomeZone = locationWithinOutcomeZone,
                OutcomeZone = outcomeZone,
                IsTeamSave = isTeamSave
            };

            InsertGameAction(shot, position);
        }

        public void AddCorner(int cornerId, GameTime gameTime, TeamId teamId)
        {
            _gameActions.Add(new Corner(cornerId, EventTranslator.Translate(gameTime.Phase), gameTime.Time, teamId));
        }

        /// <summary>
        /// Only time and team are editable; the phase stays as created.
        /// </summary>
        public void EditCorner(int cornerId, TimeSpan phaseTime, TeamId teamId)
        {
            Corner corner = GetAction<Corner>(cornerId);
            corner.Time = phaseTime;
            corner.TeamId = teamId;
        }

        public void InsertCorner(int cornerId, GameTime gameTime, TeamId teamId, GameActionRelativePosition position)
        {
            Corner corner = new Corner(cornerId, EventTranslator.Translate(gameTime.Phase), gameTime.Time, teamId);

            InsertGameAction(corner, position);
        }

        /// <summary>
        /// A free kick with no known cause; AddFreeKickFromAction is the variant that links one.
        /// </summary>
        public void AddFreeKick(int freeKickId, GameTime gameTime, TeamId teamId)
        {
            _gameActions.Add(new FreeKick(freeKickId, EventTranslator.Translate(gameTime.Phase), gameTime.Time, teamId));
        }

        /// <summary>
        /// The free kick is linked at creation to the action that caused it, which is fetched by id
        /// before the free kick is appended.
        /// </summary>
        public void AddFreeKickFromAction(int freeKickId, GameTime gameTime, TeamId teamId, int causedActionId)
        {
            _gameActions.Add(new FreeKick(freeKickId, EventTranslator.Translate(gameTime.Phase), gameTime.Time, teamId)
            {
                CausedByAction = GetAction(causedActionId)
            });
        }

        /// <summary>
        /// Reason and the two players are nullable so each can be cleared individually.
        /// </summary>
        public void AssignFreeKickReason(int freeKickId, FreeKickReason? freeKickReason)
        {
            GetAction<FreeKick>(freeKickId).Reason = freeKickReason;
        }

        public void AssignFoulSufferedPlayer(int freeKickId, int? playerId)
        {
            GetAction<FreeKick>(freeKickId).FoulSufferedPlayer = playerId;
        }

        public void AssignFoulCommittedPlayer(int freeKickId, int? playerId)
        {
            GetAction<FreeKick>(freeKickId).FoulCommittedPlayer = playerId;
        }

        /// <summary>
        /// Overwrites every free-kick field except the phase, then updates the causal link.
        /// </summary>
        public void EditFreeKick(
            int freeKickId,
            TimeSpan phaseTime,
            TeamId teamId,
            FreeKickReason? reason,
            int? sufferedPlayerId,
            int? committedPlayerId,
            int? causedByActionId)
        {
            FreeKick freeKick = GetAction<FreeKick>(freeKickId);
            freeKick.TeamId = teamId;
            freeKick.Reason = reason;
            freeKick.FoulSufferedPlayer = sufferedPlayerId;
            freeKick.FoulCommittedPlayer = committedPlayerId;
            freeKick.Time = phaseTime;
            // The link changes only when the requested cause id differs from the current one; null
            // clears it.
            AddOrRemoveCausedAction(freeKick, causedByActionId);
        }

        internal void InsertFreeKick(
            int id,
            GameTime gameTime,
            TeamId teamId,
            FreeKickReason? reason,
            int? sufferedPlayerId,
            int? committedPlayerId,
            GameActionRelativePosition position,
            int? causedByActionId)
        {
            // The cause is resolved before the free kick is placed in the log.
            FreeKick freeKick = new FreeKick(id, EventTranslator.Translate(gameTime.Phase), gameTime.Time, teamId)
            {
                Reason = reason,
                FoulSufferedPlayer = sufferedPlayerId,
                FoulCommittedPlayer = committedPlayerId
            };
            AddOrRemoveCausedAction(freeKick, causedByActionId);
            InsertGameAction(freeKick, position);
        }

        /// <summary>
        /// A penalty with no known cause; AddPenaltyFromAction links one.
        /// </summary>
        public void AddPenalty(int penaltyId, GameTime gameTime, TeamId teamId)
        {
            _gameActions.Add(new Penalty(penaltyId, EventTranslator.Translate(gameTime.Phase), gameTime.Time, teamId));
        }

        /// <summary>
        /// Same as AddPenalty, but the causing action is looked up by id and linked before the
        /// penalty is appended.
        /// </summary>
        public void AddPenaltyFromAction(int penaltyId, GameTime gameTime, TeamId teamId, int causedActionId)
        {
            _gameActions.Add(new Penalty(penaltyId, EventTranslator.Translate(gameTime.Phase), gameTime.Time, teamId)
            {
                CausedByAction = GetAction(causedActionId)
            });
        }

        public void AssignPenaltyPitchLocation(int penaltyId, Location location)
        {
            GetAction<Penalty>(penaltyId).Location = location;
        }

        public void AssignPenaltyTaker(int penaltyId, int playerId)
        {
            GetAction<Penalty>(penaltyId).PenaltyTakerId = playerId;
        }

        /// <summary>
        /// Only the TimeSpan part of the taken game time is stored; its phase is dropped.
        /// </summary>
        public void AssignPenaltyOutcome(int penaltyId, PenaltyOutcome outcome, Domain.Events.GameTime takenGameTime)
        {
            Penalty penalty = GetAction<Penalty>(penaltyId);
            penalty.Outcome = outcome;
            penalty.TakenGameTime = takenGameTime.Time;
        }

        /// <summary>
        /// A retake clears the outcome and taken time so the next AssignPenaltyOutcome records the
        /// retaken kick; zone, taker and WasSaved keep their values. Example: RetakeCount 0 becomes
        /// 1 after the first retake.
        /// </summary>
        public void RetakePenalty(int penaltyId)
        {
            Penalty penalty = GetAction<Penalty>(penaltyId);
            penalty.Outcome = null;
            penalty.TakenGameTime = null;
            penalty.RetakeCount++;
        }

        /// <summary>
        /// Zone and the location within it are written together.
        /// </summary>
        public void AssignPenaltyOutcomeLocation(int penaltyId, ShotOutcomeZone outcome, Location location)
        {
            Penalty penalty = GetAction<Penalty>(penaltyId);
            penalty.OutcomeZone = outcome;
            penalty.LocationWithinOutcomeZone = location;
        }

        public void AssignPenaltyWasSaved(int penaltyId, bool wasSaved)
        {
            GetAction<Penalty>(penaltyId).WasSaved = wasSaved;
        }

        /// <summary>
        /// Overwrites every penalty field, including the retake count and both times, except the
        /// phase, then updates the causal link.
        /// </summary>
        public void EditPenalty(int penaltyId,
                                PenaltyOutcome? outcome,
                                ShotOutcomeZone? outcomeZone,
                                Location pitchLocation,
                                Location locationWithinOutcomeZone,
                                PenaltyReason? reason,
                                int? foulCommitterId,
                                int? foulAgainstPlayerId,
                                int? takerId,
                                TimeSpan recordedPhaseTime,
                                TimeSpan takenPhaseTime,
                                TeamId teamId,
                                int retakesCount,
                                bool wasSaved,
                                string description,
                                int? causedByActionId)
        {
            Penalty penalty = GetAction<Penalty>(penaltyId);
            penalty.PenaltyAwardedTeam = teamId;
            penalty.Location = pitchLocation;
            penalty.RetakeCount = retakesCount;
            penalty.Outcome = outcome;
            penalty.Reason = reason;
            penalty.FoulCommitterId = foulCommitterId;
            penalty.FoulAgainstPlayerId = foulAgainstPlayerId;
            penalty.PenaltyTakerId = takerId;
            penalty.Time = recordedPhaseTime;
            penalty.TakenGameTime = takenPhaseTime;
            penalty.WasSaved = wasSaved;
            penalty.OutcomeZone = outcomeZone;
            penalty.Description = description;
            penalty.LocationWithinOutcomeZone = locationWithinOutcomeZone;
            // Scorer is always rebuilt from the awarded team and the taker, with player id -1 when
            // no taker is given; InsertPenalty instead leaves Scorer unset in that case.
            penalty.Scorer = takerId switch {
                null => new TeamPlayer(teamId, -1),
                _ => new TeamPlayer(teamId, takerId.Value)
            };

            AddOrRemoveCausedAction(penalty, causedByActionId);
        }

        public void InsertPenalty(
            int id,
            PenaltyOutcome? outcome,
            PenaltyReason? reason,
            ShotOutcomeZone? outcomeZone,
            Location pitchLocation,
            Location locationWithinOutcomeZone,
            int? foulCommitterId,
            int? foulAgainstPlayerId,
            int? takerId,
            GameTime gameTime,
            TimeSpan takenTime,
            TeamId teamId,
            int retakesCount,
            bool wasSaved,
            string description,
            GameActionRelativePosition position,
            int? causedByActionId)
        {
            // Builds a complete penalty, including the taken time, and places it relative to an
            // existing action once the causal link is resolved.
            Penalty penalty = new Penalty(id, EventTranslator.Translate(gameTime.Phase), gameTime.Time, teamId)
            {
                Outcome = outcome,
                OutcomeZone = outcomeZone,
                Location = pitchLocation,
                LocationWithinOutcomeZone = locationWithinOutcomeZone,
                RetakeCount = retakesCount,
                Reason = reason,
                FoulCommitterId = foulCommitterId,
                FoulAgainstPlayerId = foulAgainstPlayerId,
                PenaltyTakerId = takerId,
                Description = description,
                WasSaved = wasSaved,
                TakenGameTime = takenTime
            };

            if (takerId.HasValue)
            {
                penalty.Scorer = new TeamPlayer(teamId, takerId.Value);
            }

            AddOrRemoveCausedAction(penalty, causedByActionId);
            InsertGameAction(penalty, position);
        }

        /// <summary>
        /// The foul players and the reason are nullable so each can be cleared on its own.
        /// </summary>
        public void AssignPenaltyFoulCommitter(int penaltyId, int? foulCommitterId)
        {
            GetAction<Penalty>(penaltyId).FoulCommitterId = foulCommitterId;
        }

        public void AssignFoulAgainstPlayerForPenalty(int penaltyId, int? foulAgainstPlayerId)
        {
            GetAction<Penalty>(penaltyId).FoulAgainstPlayerId = foulAgainstPlayerId;
        }

        public void AssignPenaltyReason(int penaltyId, PenaltyReason? reason)
        {
            GetAction<Penalty>(penaltyId).Reason = reason;
        }

        /// <summary>
        /// Records a shootout lineup as an action of its own: takers and goalkeepers are each
        /// paired into a TeamsValue in team one, team two order, then appended with the translated
        /// phase.
        /// </summary>
        public void ChangePlayersForPenaltyShootout(int actionId, int[] teamOneTakers, int teamOneGoalkeeper, int[] teamTwoTakers, int teamTwoGoalkeeper, GameTime gameTime)
        {
            var teamsTakers = TeamsValue.Of(teamOneTakers, teamTwoTakers);
            var teamsGoalkeepers = TeamsValue.Of(teamOneGoalkeeper, teamTwoGoalkeeper);

            PenaltyShootoutPlayersChange penaltyShootoutPlayersChange = new PenaltyShootoutPlayersChange(actionId, teamsTakers, teamsGoalkeepers, EventTranslator.Translate(gameTime.Phase), gameTime.Time);
            _gameActions.Add(penaltyShootoutPlayersChange);
        }

        /// <summary>
        /// Goes through DeleteAction, so a missing id is ignored.
        /// </summary>
        public void RemovePlayersForPenaltyShootout(int actionId)
        {
            DeleteAction(actionId);
        }

        /// <summary>
        /// Replaces both lineups wholesale; the phase stays as created.
        /// </summary>
        public void EditPenaltyShootoutPlayersChange(int actionId, int[] teamOneTakers, int teamOneGoalkeeper, int[] teamTwoTakers, int teamTwoGoalkeeper, TimeSpan timeInPhase)
        {
            PenaltyShootoutPlayersChange change = GetAction<PenaltyShootoutPlayersChange>(actionId);
            change.TeamsTakers = TeamsValue.Of(teamOneTakers, teamTwoTakers);
            change.TeamsGoalkeepers = TeamsValue.Of(teamOneGoalkeeper, teamTwoGoalkeeper);
            change.Time = timeInPhase;
        }

        /// <summary>
        /// The taker is known at creation; AssignPenaltyShootoutKickTaker can change it later.
        /// </summary>
        public void AddPenaltyShootoutKick(int id, GameTime gameTime, TeamId teamId, int playerId)
        {
            _gameActions.Add(new PenaltyShootoutKick(id, EventTranslator.Translate(gameTime.Phase), gameTime.Time, teamId, playerId));
        }

        public void AssignPenaltyShootoutKickTaker(int penaltyId, int playerId)
        {
            GetAction<PenaltyShootoutKick>(penaltyId).PlayerId = playerId;
        }

        public void AssignPenaltyShootoutKickOutcome(int penaltyId, PenaltyOutcome outcome)
        {
            GetAction<PenaltyShootoutKick>(penaltyId).Outcome = outcome;
        }

        public void AssignPenaltyShootoutKickSection(int penaltyId, ShotOutcomeZone section)
        {
            GetAction<PenaltyShootoutKick>(penaltyId).Section = section;
        }

        public void AssignPenaltyShootoutKickSave(int penaltyId, bool wasSaved)
        {
            GetAction<PenaltyShootoutKick>(penaltyId).WasSaved = wasSaved;
        }

        /// <summary>
        /// Raises the retake count and clears outcome and section for the retaken kick; WasSaved is
        /// left as it was.
        /// </summary>
        public void RetakeShootoutKick(int penaltyId)
        {
            PenaltyShootoutKick penaltyShootoutKick = GetAction<PenaltyShootoutKick>(penaltyId);
            penaltyShootoutKick.RetakeCount++;
            penaltyShootoutKick.Outcome = null;
            penaltyShootoutKick.Section = null;
        }

        /// <summary>
        /// Removes straight from the list, without DeleteAction's missing-id check or cause
        /// unlinking.
        /// </summary>
        public void RemovePenaltyShootoutKick(int penaltyId)
        {
            _gameActions.Remove(penaltyId);
        }

        /// <summary>
        /// Overwrites every kick field, including retake count and team, except the phase.
        /// </summary>
        public void EditPenaltyShootoutKick(
            int penaltyId,
            TimeSpan phaseTime,
            TeamId teamId,
            int? playerId,
            PenaltyOutcome? outcome,
            ShotOutcomeZone? outcomeZone,
            bool wasSaved,
            string description,
            int retakesCount)
        {
            PenaltyShootoutKick kick = GetAction<PenaltyShootoutKick>(penaltyId);
            kick.Team = teamId;
            kick.PlayerId = playerId;
            kick.Outcome = outcome;
            kick.Section = outcomeZone;
            kick.Time = phaseTime;
            kick.Description = description;
            kick.WasSaved = wasSaved;
            kick.RetakeCount = retakesCount;
        }

        /// <summary>
        /// relatesCount is stored as the kick's RetakeCount.
        /// </summary>
        public void InsertPenaltyShootoutKick(
            int penaltyShootoutId,
            GameTime gameTime,
            TeamId teamId,
            int? playerId,
            PenaltyOutcome? outcome,
            ShotOutcomeZone? outcomeZone,
            bool wasSaved,
            string description,
            int relatesCount,
            GameActionRelativePosition gameActionRelativePosition)
        {
            PenaltyShootoutKick kick = new PenaltyShootoutKick(penaltyShootoutId, EventTranslator.Translate(gameTime.Phase), gameTime.Time, teamId, playerId)
            {
                Outcome = outcome,
                Section = outcomeZone,
                Description = description,
                WasSaved = wasSaved,
                RetakeCount = relatesCount
            };

            InsertGameAction(kick, gameActionRelativePosition);
        }

        /// <summary>
        /// Compares the current cause's id with the requested one as nullable ints, so no current
        /// cause and a null request count as equal and nothing happens. Example: current cause 12
        /// with request 12 keeps the link; request 15 replaces it with action 15; request null
        /// clears it.
        /// </summary>
        private void AddOrRemoveCausedAction(ICausable causable, int? causedByActionId)
        {
            if (causable.CausedByAction?.Id == causedByActionId)
            {
                return;
            }

            causable.CausedByAction = causedByActionId.HasValue ? GetAction(causedByActionId.Value) : null;
        }

        private void RemoveCausedAction(int causedByActionId)
        {
            // Linear scan over the whole log; only the first ICausable whose cause has this id is
            // unlinked, and any later ones keep their reference.
            ICausable causable = _gameActions.OfType<ICausable>().FirstOrDefault(a => a.CausedByAction?.Id == causedByActionId);

            if (causable != null)
            {
                causable.CausedByAction = null;
            }
        }

        /// <summary>
        /// A Var starts with no reviewed action; AssignVar links one.
        /// </summary>
        public void AddVar(int gameActionId, GameTime gameTime)
        {
            _gameActions.Add(new Var(gameActionId, EventTranslator.Translate(gameTime.Phase), gameTime.Time));
        }

        /// <summary>
        /// Keeps the two-way link between a Var and its reviewed action. The old reviewed action is
        /// unlinked through TryGetAction, which copes with it having been deleted, and the new one
        /// is linked afterwards; in this order, reassigning the same id still ends linked, whereas
        /// the reverse order would clear the new link.
        /// </summary>
        public void AssignVar(int gameActionId, int? actionUnderReviewId)
        {
            Var variable = GetAction<Var>(gameActionId);
            if (variable.ActionUnderReviewId.HasValue && TryGetAction(variable.ActionUnderReviewId.Value, out Action previousAction))
            {
                previousAction.Var = null;
            }

            if (actionUnderReviewId.HasValue)
            {
                // The new reviewed action is fetched by id; a null id leaves the Var reviewing
                // nothing.
                GetAction<Action>(actionUnderReviewId.Value).Var = variable;
            }

            variable.ActionUnderReviewId = actionUnderReviewId;
        }

        /// <summary>
        /// Outcome, team and reason are set one at a time as they become known.
        /// </summary>
        public void AssignVarOutcome(int gameActionId, VarOutcome varOutcome)
        {
            GetAction<Var>(gameActionId).Outcome = varOutcome;
        }

        public void AssignVarTeam(int gameActionId, TeamId teamId)
        {
            GetAction<Var>(gameActionId).TeamId = teamId;
        }

        public void AssignVarReason(int gameActionId, VarReason reason)
        {
            GetAction<Var>(gameActionId).Reason = reason;
        }

        /// <summary>
        /// Clears the reviewed action's back-reference before removing the Var so it does not point
        /// at an action outside the log.
        /// </summary>
        public void DeleteVar(int gameActionId)
        {
            Var variable = GetAction<Var>(gameActionId);

            if (variable.ActionUnderReviewId.HasValue && TryGetAction(variable.ActionUnderReviewId.Value, out Action actionUnderReview))
            {
                actionUnderReview.Var = null;
            }

            DeleteAction(gameActionId);
        }

        public void InsertVar(
            int gameActionId,
            int? actionUnderReviewId,
            GameTime gameTime,
            GameActionRelativePosition position,
            VarOutcome? outcome,
            VarReason? reason,
            TeamId teamId)
        {
            Var variable = new Var(gameActionId, EventTranslator.Translate(gameTime.Phase), gameTime.Time)
            {
                ActionUnderReviewId = actionUnderReviewId,
                Outcome = outcome,
                Reason = reason,
                TeamId = teamId
            };

            // The reviewed action gets its back-reference before the Var is placed in the log.
            if (actionUnderReviewId.HasValue)
            {
                GetAction(actionUnderReviewId.Value).Var = variable;
            }

            InsertGameAction(variable, position);
        }

        /// <summary>
        /// Overwrites time, outcome, reason and team, then relinks the reviewed action if it
        /// changed.
        /// </summary>
        public void EditVar(int gameActionId, int? actionUnderReviewId, TimeSpan gameTime, VarOutcome? outcome, VarReason? reason, TeamId teamId)
        {
            Var variable = GetAction<Var>(gameActionId);
            variable.Time = gameTime;
            variable.Outcome = outcome;
            variable.Reason = reason;
            variable.TeamId = teamId;

            // Relinks only when the reviewed id changes; unlike AssignVar, an unchanged id leaves
            // both sides untouched.
            if (variable.ActionUnderReviewId != actionUnderReviewId)
            {
                if (variable.ActionUnderReviewId.HasValue && TryGetAction(variable.ActionUnderReviewId.Value, out Action previousAction))
                {
                    previousAction.Var = null;
                }

                if (actionUnderReviewId.HasValue)
                {
                    GetAction(actionUnderReviewId.Value).Var = variable;
                }
            }

            variable.ActionUnderReviewId = actionUnderReviewId;
        }

        /// <summary>
        /// Added time is kept separately from the action's own game time.
        /// </summary>
        public void InsertInjuryTime(int id, GameTime gameTime, GameActionRelativePosition position, TimeSpan timeAdded)
        {
            InjuryTime action = new InjuryTime(id, EventTranslator.Translate(gameTime.Phase), gameTime.Time)
            {
                TimeAdded = timeAdded
            };

            InsertGameAction(action, position);
        }

        public void AddInjuryTime(int id, GameTime gameTime, TimeSpan timeAdded)
        {
            _gameActions.Add(new InjuryTime(id, EventTranslator.Translate(gameTime.Phase), gameTime.Time) {TimeAdded = timeAdded});
        }

        /// <summary>
        /// The phase stays as created; only the time and the amount added change.
        /// </summary>
        public void EditInjuryTime(int id, TimeSpan timeAdded, TimeSpan phaseTime)
        {
            InjuryTime injuryTime = GetAction<InjuryTime>(id);
            injuryTime.Time = phaseTime;
            injuryTime.TimeAdded = timeAdded;
        }

        /// <summary>
        /// Phase boundaries carry the real UTC wall-clock time alongside the game time.
        /// </summary>
        public void AddPhaseStart(int id, GameTime gameTime, DateTime actualTimeUtc)
        {
            _gameActions.Add(new PhaseStart(id, EventTranslator.Translate(gameTime.Phase), gameTime.Time, actualTimeUtc));
        }

        public void AddPhaseEnd(int id, GameTime gameTime, DateTime actualTimeUtc)
        {
            _gameActions.Add(new PhaseEnd(id, EventTranslator.Translate(gameTime.Phase), gameTime.Time, actualTimeUtc));
        }

        /// <summary>
        /// Only the game time of a phase end can be edited; its UTC time stays as recorded.
        /// </summary>
        public void EditPhaseEnd(int id, TimeSpan gameTime)
        {
            GetAction<PhaseEnd>(id).Time = gameTime;
        }

        public void AddGameEnd(int id, GameTime gameTime, DateTime actualTimeUtc)
        {
            _gameActions.Add(new GameEnd(id, EventTranslator.Translate(gameTime.Phase), gameTime.Time, actualTimeUtc));
        }

        /// <summary>
        /// Removes directly, like RemovePenaltyShootoutKick, without DeleteAction's checks.
        /// </summary>
        public void DeleteGameEnd(int id)
        {
            _gameActions.Remove(id);
        }

        public void EditGameEnd(int id, TimeSpan gameTime)
        {
            GetAction<GameEnd>(id).Time = gameTime;
        }

        /// <summary>
        /// Empty actions carry only id, translated phase and time.
        /// </summary>
        public void AddEmpty(int eventGameActionId, GameTime gameTime)
        {
            _gameActions.Add(new EmptyAction(eventGameActionId, EventTranslator.Translate(gameTime.Phase), gameTime.Time));
        }

        public void InsertEmpty(int eventGameActionId, GameTime gameTime, GameActionRelativePosition position)
        {
            InsertGameAction(new EmptyAction(eventGameActionId, EventTranslator.Translate(gameTime.Phase), gameTime.Time), position);
        }

        /// <remarks>
        ///     We move the events one by one in target location, otherwise we will lose subset of events order.
        /// </remarks>
        public void MovePlayByPlayEvents(int targetId, int[] pbpEventIdsToMove, RelativeOrder direction)
        {
            // Turns the request into one anchor to place after: for Before it is the action
            // preceding the target, or null when the target is first in the log; for After it is
            // the target itself.
            int? pbpEventIdToMoveAfter = direction == RelativeOrder.Before ? _gameActions.Previous(targetId)?.Id : targetId;

            // Each moved event becomes the anchor for the next, so the events keep the order of
            // the array. Example: log A,B,C,D; moving [C,D] before B starts with anchor A, giving
            // A,C,B,D and then A,C,D,B.
            foreach (var pbpEventIdToMove in pbpEventIdsToMove)
            {
                MoveEvent(pbpEventIdToMoveAfter, pbpEventIdToMove);

                pbpEventIdToMoveAfter = pbpEventIdToMove;
            }
        }

        private void MoveEvent(int? pbpEventIdToMoveAfter, int pbpEventIdToMove)
        {
            // Placing an event after itself would remove its own anchor, so that case is skipped
            // and the event stays where it is. Example: moving B before C when B already precedes
            // C gives anchor B and no change.
            if (pbpEventIdToMoveAfter == pbpEventIdToMove)
            {
                return;
            }

            // The action is read before removal and re-added as the same instance, so its causal
            // and Var links stay in place.
            var eventToMove = _gameActions[pbpEventIdToMove];
            _gameActions.Remove(pbpEventIdToMove);

            // A null anchor means the target was first in the log, so the event goes to the front.
            if (pbpEventIdToMoveAfter.HasValue)
            {
                _gameActions.AddAfter(pbpEventIdToMoveAfter.Value, eventToMove);

                return;
            }

            _gameActions.AddFirst(eventToMove);
        }
    }
}
