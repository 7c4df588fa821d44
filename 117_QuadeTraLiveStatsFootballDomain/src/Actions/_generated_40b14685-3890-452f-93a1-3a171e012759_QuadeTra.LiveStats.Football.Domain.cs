/*
 * Records free kicks, goal kicks and VAR review links as game actions in a match's action log, in
 * an event-sourced style. Each internal command method checks its input against the current
 * actions, teams or game state, builds an event and passes it to PublishEvent. A matching private
 * HandleEvent overload applies that event's data to the FreeKick, GoalKick or cause links held in
 * the log. Action ids are taken from GetNextGameActionId before the event is built, so the id
 * travels inside the event and some commands can return it. The handlers share gameSetup for teams
 * and rules, and translate event locations and times back through EventTranslator.
 */
using System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Actions.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.Actions.GoalKicks;
using QuadeTra.LiveStats.Football.Domain.Actions.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.Events.GoalKicks;
using QuadeTra.LiveStats.Football.Domain.Events.VideoReviews;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Setup;
using QuadeTra.LiveStats.Football.Domain.State;
using QuadeTra.LiveStats.Football.Domain.Translators;
using GameTime = QuadeTra.LiveStats.Football.Domain.Clocks.GameTime;

namespace QuadeTra.LiveStats.Football.Domain.Actions
{
    /// <summary>
    /// ActionLog stores actions (FreeKick, GoalKick, etc.) that has happened during a match.
    /// </summary>
    internal partial class ActionLogAggregate : AggregateBase
    {


        /// <summary>
        /// Adds a free kick for the given team at the given game time. The new id is allocated
        /// inside the event initializer and, unlike AddGoalKick, is not returned to the caller.
        /// </summary>
        internal void AddFreeKick(GameTime gameTime, TeamId teamId)
        {
            // The team is checked before an id is taken or an event is built, so nothing is
            // published for an unspecified team.
            ValidateTeamMustBeSpecified(teamId);

            var @event = new FreeKickAddedEvent
            {
                FixtureId = Id,
                ActualTimeUtc = gameTime.ActualTimeUtc,
                GameActionId = GetNextGameActionId(),
                GameTime = EventTranslator.Translate(gameTime),
                UtcEventTime = DateTime.UtcNow,
                TeamId = teamId
            };

            PublishEvent(@event);
        }

        /// <summary>
        /// Works like AddFreeKick but also records the id of the action that caused this free kick,
        /// so the handler can link the two.
        /// </summary>
        internal void AddFreeKickFromAction(GameTime gameTime, TeamId teamId, int causedByActionId)
        {
            ValidateTeamMustBeSpecified(teamId);

            var freeKickId = GetNextGameActionId();

            var @event = new FreeKickFromActionAddedEvent
            {
                FixtureId = Id,
                ActualTimeUtc = gameTime.ActualTimeUtc,
                GameActionId = freeKickId,
                GameTime = EventTranslator.Translate(gameTime),
                UtcEventTime = DateTime.UtcNow,
                TeamId = teamId,
                CausedByActionId = causedByActionId
            };

            PublishEvent(@event);
        }

        /// <summary>
        /// Rebuilds the free kick from event data alone: its time is resolved by the event's
        /// GetTime using the game rules, and its team is looked up in the setup by id.
        /// </summary>
        private void HandleEvent(FreeKickAddedEvent @event)
        {
            var freeKick = new FreeKick(@event.GameActionId, @event.GetTime(gameSetup.Rules), gameSetup.GetTeam(@event.TeamId));
            AddGameAction(freeKick);
        }

        private void HandleEvent(FreeKickFromActionAddedEvent @event)
        {
            var freeKick = new FreeKick(@event.GameActionId, @event.GetTime(gameSetup.Rules),
                gameSetup.GetTeam(@event.TeamId));
            AddGameAction(freeKick);

            // The free kick is added to the log before the cause is fetched and linked, so both
            // ends of the link already exist when AddCauseLink runs.
            ICause cause = this.GetGameAction<ICause>(@event.CausedByActionId);
            AddCauseLink(freeKick, cause);
        }

        internal void AssignFreeKickLocation(int freeKickId, Location pitchLocation)
        {
            //validate freeKickId is a FreeKick
            ActionLog.GetGameAction<FreeKick>(freeKickId);

            // The location is converted to its event form here and converted back by the handler,
            // so replaying the event gives the same location.
            PublishEvent(new FreeKickPitchLocationAssignedEvent(Id, DateTime.UtcNow, freeKickId, EventTranslator.Translate(pitchLocation)));
        }

        private void HandleEvent(FreeKickPitchLocationAssignedEvent @event)
        {
            var pitchLocation = ActionLog.GetGameAction<FreeKick>(@event.GameActionId).PitchLocation =
                EventTranslator.Translate(@event.PitchLocation);
        }

        /// <summary>
        /// Changing the reason can publish several events, in a fixed order. If the reason differs
        /// and the free kick is effected, its caused action is deleted first. Next, the suffered
        /// and committed players are cleared, and only then is the reason event published. A null
        /// reason counts as a change when a reason is currently set.
        /// </summary>
        internal void AssignFreeKickReason(int freeKickId, Events.FreeKicks.FreeKickReason? reason)
        {
            var freeKick = ActionLog.GetGameAction<FreeKick>(freeKickId);

            if (freeKick.IsEffected && freeKick.Reason != reason)
            {
                // The action this free kick caused is removed using its own id, stamped with the
                // current UTC time.
                DeleteGameAction(freeKick.CausedAction.Id, DateTime.UtcNow);
            }

            var currentReason = freeKick.Reason;

            if (currentReason != reason)
            {
                // Both clear calls go through the assign methods, so each publishes only if a
                // player was set. Example: suffered player 7 and no committed player gives one
                // suffered-to-null event, then the reason event.
                AssignFreeKickSufferedPlayer(freeKickId, null);
                AssignFreeKickCommittedPlayer(freeKickId, null);

                PublishEvent(new FreeKickReasonAssignedEvent(Id, DateTime.UtcNow, freeKickId, reason));
            }
        }

        private void HandleEvent(FreeKickReasonAssignedEvent @event)
        {
            var reason = ActionLog.GetGameAction<FreeKick>(@event.GameActionId).Reason = @event.Reason;
        }

        /// <summary>
        /// Sets or clears the player who committed the offence. No event is published when the
        /// value is unchanged. A null player id clears the field without any player check.
        /// </summary>
        internal void AssignFreeKickCommittedPlayer(int freeKickId, int? playerId)
        {
            var freeKick = ActionLog.GetGameAction<FreeKick>(freeKickId);

            var currentPlayerId = freeKick.CommittedPlayerId;

            if (currentPlayerId != playerId)
            {
                if (playerId.HasValue)
                {
                    //Validate player is from the opposing team
                    freeKick.Team.Opponent.ValidatePlayerIsActive(playerId.Value);
                }

                // This event carries only the action id and player id, with no fixture id or
                // timestamps, unlike the add and insert events.
                var @event = new FreeKickCommittedPlayerAssignedEvent { GameActionId = freeKickId, PlayerId = playerId };
                PublishEvent(@event);
            }
        }

        private void HandleEvent(FreeKickCommittedPlayerAssignedEvent @event)
        {
            var playerId = ActionLog.GetGameAction<FreeKick>(@event.GameActionId).CommittedPlayerId = @event.PlayerId;
        }

        /// <summary>
        /// Mirrors AssignFreeKickCommittedPlayer, but the player must be active in the free kick's
        /// own team rather than in the opponent's.
        /// </summary>
        internal void AssignFreeKickSufferedPlayer(int freeKickId, int? playerId)
        {
            var freeKick = ActionLog.GetGameAction<FreeKick>(freeKickId);

            var currentPlayerId = freeKick.SufferedPlayerId;

            if (currentPlayerId != playerId)
            {
                if (playerId.HasValue)
                {
                    //Validate player is from the free kick team
                    freeKick.Team.ValidatePlayerIsActive(playerId.Value);
                }

                var @event = new FreeKickSufferedPlayerAssignedEvent {PlayerId = playerId, GameActionId = freeKickId };
                PublishEvent(@event);
            }
        }

        private void HandleEvent(FreeKickSufferedPlayerAssignedEvent @event)
        {
            var playerId = ActionLog.GetGameAction<FreeKick>(@event.GameActionId).SufferedPlayerId = @event.PlayerId;
        }

        /// <summary>
        /// Replaces every editable field of an existing free kick in a single event, then moves the
        /// free kick within the log if its game time changed. Nothing is published when every value
        /// already matches.
        /// </summary>
        internal void EditFreeKick(
            int freeKickId,
            DateTime dateTimeUtc,
            TimeSpan concededGameTime,
            TimeSpan takenGameTime,
            Location takenLocation,
            TeamId teamId,
            Location pitchLocation,
            Events.FreeKicks.FreeKickReason? reason,
            int? sufferedPlayerId,
            int? committedPlayerId,
            int? causedByActionId)
        {
            var freeKick = ActionLog.GetGameAction<FreeKick>(freeKickId);

            // Conceded and taken times are checked against each other before any comparison, so an
            // inconsistent edit is rejected even when it would otherwise change nothing.
            ValidateActionTimeConsistency(concededGameTime, takenGameTime);

            // The time before the edit is kept so that, after publishing, it can be compared with
            // the time the free kick then holds.
            var originalGameTime = freeKick.GameTime;

            // When TakenDetails is null, the taken-time comparison sets null against a TimeSpan
            // and is false. That means the first edit of a free kick that has never had taken
            // details always publishes.
            if (freeKick.GameTime.Time == concededGameTime && freeKick.TakenDetails?.TakenGameTime.Time == takenGameTime &&
                freeKick.TakenDetails?.BallLandingLocation == takenLocation && freeKick.Team.Id == teamId && freeKick.PitchLocation == pitchLocation &&
                freeKick.Reason == reason && freeKick.SufferedPlayerId == sufferedPlayerId && freeKick.CommittedPlayerId == committedPlayerId &&
                freeKick.CausedAction?.Id == causedByActionId)
            {
                return;
            }

            var @event = new FreeKickEditedEvent
            {
                GameActionId = freeKickId,
                EditTimeUtc = dateTimeUtc,
                PhaseTime = concededGameTime,
                TeamId = teamId,
                TakenPhaseTime = takenGameTime,
                TakenLocation = EventTranslator.Translate(takenLocation),
                PitchLocation = EventTranslator.Translate(pitchLocation),
                Reason = reason,
                SufferedPlayerId = sufferedPlayerId,
                CommittedPlayerId = committedPlayerId,
                CausedByActionId = causedByActionId
            };

            PublishEvent(@event);

            // Only this free kick is passed as the action that may need moving to match its new
            // game time.
            MoveGameActionsIfRequired(originalGameTime, freeKick.GameTime, new GameAction[] { freeKick });
        }

        /// <summary>
        /// Applies an edit. Only the phase time changes. The period and actual UTC time are kept
        /// from the existing GameTime, and the taken time reuses those same two values.
        /// </summary>
        private void HandleEvent(FreeKickEditedEvent @event)
        {
            var freeKick = ActionLog.GetGameAction<FreeKick>(@event.GameActionId);

            freeKick.SetTeam(gameSetup.GetTeam(@event.TeamId));
            freeKick.PitchLocation = EventTranslator.Translate(@event.PitchLocation);
            // TakenDetails is created on first use, so actions added without taken details can
            // still be edited.
            if (freeKick.TakenDetails == null)
            {
                freeKick.TakenDetails = new TakenDetails();
            }

            freeKick.GameTime = new GameTime(freeKick.GameTime.Period, @event.PhaseTime, freeKick.GameTime.ActualTimeUtc);

            freeKick.TakenDetails.TakenGameTime = new GameTime(freeKick.GameTime.Period, @event.TakenPhaseTime,
                freeKick.GameTime.ActualTimeUtc);

            freeKick.TakenDetails.BallLandingLocation = EventTranslator.Translate(@event.TakenLocation);
            freeKick.Reason = @event.Reason;
            freeKick.SufferedPlayerId = @event.SufferedPlayerId;
            freeKick.CommittedPlayerId = @event.CommittedPlayerId;

            // The cause link is updated from a possibly null id, which lets an edit add, change or
            // remove the cause.
            UpdateCauseLink(freeKick, @event.CausedByActionId);
        }

        /// <summary>
        /// Inserts a free kick at a position relative to other actions and returns the new action's
        /// id. Its stored game time is worked out from that position and the conceded time by
        /// GetInsertedActionGameTime, not taken directly from the caller.
        /// </summary>
        internal int InsertFreeKick(
            DateTime insertedTimeUtc,
            TimeSpan concededGameTime,
            TimeSpan takenGameTime,
            Location takenLocation,
            TeamId teamId,
            Location pitchLocation,
            Events.FreeKicks.FreeKickReason? reason,
            int? sufferedPlayerId,
            int? committedPlayerId,
            GameActionRelativePosition position,
            int? causedByActionId)
        {
            // The times are checked before an id is allocated, so an inconsistent insert publishes
            // nothing.
            ValidateActionTimeConsistency(concededGameTime, takenGameTime);

            var insertedGameTime = GetInsertedActionGameTime(position, concededGameTime);

            var gameActionId = GetNextGameActionId();

            var @event = new FreeKickInsertedEvent
            {
                GameActionId = gameActionId,
                GameActionRelativePosition = EventTranslator.Translate(position),
                GameTime = EventTranslator.Translate(insertedGameTime),
                InsertTimeUtc = insertedTimeUtc,
                TeamId = teamId,
                TakenPhaseTime = takenGameTime,
                TakenLocation = EventTranslator.Translate(takenLocation),
                PitchLocation = EventTranslator.Translate(pitchLocation),
                Reason = reason,
                SufferedPlayerId = sufferedPlayerId,
                CommittedPlayerId = committedPlayerId,
                CausedByActionId = causedByActionId
            };

            PublishEvent(@event);

            return gameActionId;
        }

        /// <summary>
        /// Unlike the edit handler, which reuses the conceded time's actual UTC time, this handler
        /// builds the taken time from the inserted phase, the taken phase time and the insert UTC
        /// time.
        /// </summary>
        private void HandleEvent(FreeKickInsertedEvent @event)
        {
            var freeKick = new FreeKick(@event.GameActionId, @event.GetTime(gameSetup.Rules), gameSetup.GetTeam(@event.TeamId))
            {
                PitchLocation = EventTranslator.Translate(@event.PitchLocation),
                Reason = @event.Reason,
                CommittedPlayerId = @event.CommittedPlayerId,
                SufferedPlayerId = @event.SufferedPlayerId,
                TakenDetails = new TakenDetails()
                {
                    BallLandingLocation = EventTranslator.Translate(@event.TakenLocation),
                    TakenGameTime = GetGameTime(EventTranslator.Translate(@event.GameTime.Phase), @event.TakenPhaseTime, @event.InsertTimeUtc)
                }
            };

            // Here the cause link is set before the free kick is placed in the log, the reverse of
            // the order used for FreeKickFromActionAddedEvent.
            UpdateCauseLink(freeKick, @event.CausedByActionId);

            InsertGameAction(EventTranslator.Translate(@event.GameActionRelativePosition), freeKick);
        }

        /// <summary>
        /// Adds a goal kick for the given team and returns its new action id, so callers can go on
        /// to assign its location.
        /// </summary>
        internal int AddGoalKick(GameTime gameTime, TeamId teamId)
        {
            ValidateTeamMustBeSpecified(teamId);
            var gameActionId = GetNextGameActionId();

            var @event = new GoalKickAddedEvent
            {
                FixtureId = Id,
                UtcEventTime = DateTime.UtcNow,
                ActualTimeUtc = gameTime.ActualTimeUtc,
                GameTime = EventTranslator.Translate(gameTime),
                TeamId = teamId,
                GameActionId = gameActionId
            };

            PublishEvent(@event);

            return gameActionId;
        }

        private void HandleEvent(GoalKickAddedEvent @event)
        {
            var goalKick = new GoalKick(@event.GameActionId, @event.GetTime(gameSetup.Rules), gameSetup.GetTeam(@event.TeamId));

            AddGameAction(goalKick);
        }

        /// <summary>
        /// Derives a fixed pitch location from the team's current attack direction rather than from
        /// caller input. Example: a team attacking to the right gets X=3, Y=50, and any other
        /// direction gives X=97, Y=50.
        /// </summary>
        internal void AssignGoalKickPitchLocation(int goalKickId, TeamId teamId)
        {
            var attackDirection = gameState.GetCurrentAttackDirection(teamId);

            var @event = new GoalKickPitchLocationAssignedEvent
            {
                GameActionId = goalKickId,
                PitchLocation = new Events.Location { X = attackDirection == AttackDirection.ToRight ? 3 : 97, Y = 50 }
            };

            PublishEvent(@event);
        }

        private void HandleEvent(GoalKickPitchLocationAssignedEvent @event)
        {
            var pitchLocation = ActionLog.GetGameAction<GoalKick>(@event.GameActionId).PitchLocation =
                EventTranslator.Translate(@event.PitchLocation);
        }

        /// <summary>
        /// Same flow as EditFreeKick, minus reason, players and cause. If every field already
        /// matches, nothing is published. Otherwise one event is published and the goal kick may be
        /// moved by game time.
        /// </summary>
        internal void EditGoalKick(int goalKickId, DateTime dateTimeUtc, TimeSpan concededGameTime, TimeSpan takenGameTime, TeamId teamId, Location takenLocation, Location pitchLocation)
        {
            var goalKick = ActionLog.GetGameAction<GoalKick>(goalKickId);

            var originalGameTime = goalKick.GameTime;

            // As with free kicks, a goal kick without TakenDetails never matches here, so its
            // first edit always publishes.
            if (goalKick.GameTime.Time == concededGameTime && goalKick.TakenDetails?.TakenGameTime.Time == takenGameTime &&
                goalKick.TakenDetails?.BallLandingLocation == takenLocation && goalKick.Team.Id == teamId && goalKick.PitchLocation == pitchLocation)
            {
                return;
            }

            var @event = new GoalKickEditedEvent
            {
                GameActionId = goalKickId,
                PhaseTime = concededGameTime,
                PitchLocation = EventTranslator.Translate(pitchLocation),
                TakenLocation = EventTranslator.Translate(takenLocation),
                TakenPhaseTime = takenGameTime,
                TeamId = teamId,
                EditTimeUtc = dateTimeUtc
            };

            PublishEvent(@event);

            MoveGameActionsIfRequired(originalGameTime, goalKick.GameTime, new GameAction[] { goalKick });
        }

        /// <summary>
        /// Keeps the period and actual UTC time of the existing game time and replaces only the
        /// phase times. TakenDetails is created if it is missing.
        /// </summary>
        private void HandleEvent(GoalKickEditedEvent @event)
        {
            var goalKick = ActionLog.GetGameAction<GoalKick>(@event.GameActionId);
            goalKick.SetTeam(gameSetup.GetTeam(@event.TeamId));
            if (goalKick.TakenDetails == null)
            {
                goalKick.TakenDetails = new TakenDetails();
            }

            goalKick.GameTime = new GameTime(goalKick.GameTime.Period, @event.PhaseTime, goalKick.GameTime.ActualTimeUtc);
            goalKick.TakenDetails.TakenGameTime = new GameTime(goalKick.GameTime.Period, @event.TakenPhaseTime,
                goalKick.GameTime.ActualTimeUtc);

            goalKick.TakenDetails.BallLandingLocation = EventTranslator.Translate(@event.TakenLocation);
            goalKick.PitchLocation = EventTranslator.Translate(@event.PitchLocation);
        }

        /// <summary>
        /// Inserts a goal kick at a relative position and returns its id. Unlike InsertFreeKick,
        /// this method does not check conceded time against taken time.
        /// </summary>
        internal int InsertGoalKick(GameActionRelativePosition position, DateTime insertedTimeUtc, TimeSpan concededGameTime, TimeSpan takenGameTime, TeamId teamId, Location takenLocation, Location pitchLocation)
        {
            var insertedGameTime = GetInsertedActionGameTime(position, concededGameTime);
            var gameActionId = GetNextGameActionId();

            var @event = new GoalKickInsertedEvent
            {
                GameActionId = gameActionId,
                GameActionRelativePosition = EventTranslator.Translate(position),
                GameTime = EventTranslator.Translate(insertedGameTime),
                InsertTimeUtc = insertedTimeUtc,
                PitchLocation = EventTranslator.Translate(pitchLocation),
                TakenLocation = EventTranslator.Translate(takenLocation),
                TakenPhaseTime = takenGameTime,
                TeamId = teamId
            };

            PublishEvent(@event);

            return gameActionId;
        }

        /// <summary>
        /// The taken time is built from the inserted phase, the taken phase time and the insert UTC
        /// time, the same way as in the free kick insert handler.
        /// </summary>
        private void HandleEvent(GoalKickInsertedEvent @event)
        {
            var goalKick = new GoalKick(@event.GameActionId, @event.GetTime(gameSetup.Rules), gameSetup.GetTeam(@event.TeamId))
            {
                TakenDetails = new TakenDetails()
                {
                    BallLandingLocation = EventTranslator.Translate(@event.TakenLocation),
                    TakenGameTime = GetGameTime(EventTranslator.Translate(@event.GameTime.Phase), @event.TakenPhaseTime, @event.InsertTimeUtc)
                },
                PitchLocation = EventTranslator.Translate(@event.PitchLocation)
            };

            InsertGameAction(EventTranslator.Translate(@event.GameActionRelativePosition), goalKick);
        }

        /// <summary>
        /// Points a VAR action at the action under review, or detaches it when the id is null.
        /// Equal ids, including both null, return early without any call. Otherwise
        /// ResumeActionOnHold runs for the VAR action before the assignment event is published.
        /// </summary>
        public void AssignVar(int? actionUnderReviewId, int varActionId, DateTime updateTimeUtc)
        {
            var varAction = ActionLog.GetGameAction<VarAction>(varActionId);
            var currentActionUnderReviewId = varAction.ActionUnderReviewId;
            if (currentActionUnderReviewId == actionUnderReviewId)
            {
                return;
            }

            ResumeActionOnHold(varActionId);

            var @event = new VarAssignedEvent2()
            {
                GameActionId = varActionId,
                ActionUnderReviewId = actionUnderReviewId,
                UpdateTimeUtc = updateTimeUtc
            };

            PublishEvent(@event);
        }
    }
}
