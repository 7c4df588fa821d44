/*
 * Handles injury, player recovery, corner and throw-in actions in the action log. Each command
 * method validates its input, often compares it with the current action, and publishes an event.
 * The matching private HandleEvent overload applies that event by creating, inserting or changing
 * game actions. Edit methods capture the action's old game time before publishing and then pass
 * it, with the action's current time, to MoveGameActionsIfRequired. The two times differ only if
 * the handler has already replaced GameTime by then. A recovery holds a reference to its injury
 * and is joined to it by a cause link, which each recovery handler adds or updates.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Actions.Corners;
using QuadeTra.LiveStats.Football.Domain.Actions.Injuries;
using QuadeTra.LiveStats.Football.Domain.Actions.ThrowIns;
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Corners;
using QuadeTra.LiveStats.Football.Domain.Events.Injury;
using QuadeTra.LiveStats.Football.Domain.Events.ThrowIn;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Setup;
using QuadeTra.LiveStats.Football.Domain.Translators;
using GameTime = QuadeTra.LiveStats.Football.Domain.Clocks.GameTime;

namespace QuadeTra.LiveStats.Football.Domain.Actions
{
    internal partial class ActionLogAggregate : AggregateBase
    {

        #region Injury

        /// <summary>
        /// Walks the log from newest to oldest and returns the first injury that ContainsPlayer
        /// reports for this team and player. The result is therefore the most recent such injury,
        /// or null when none exists.
        /// </summary>
        internal Injury? FindLastPlayerInjury(TeamId teamId, int playerId)
        {
        return ActionLog.ReverseEnumerate()
            .OfType<Injury>()
            .FirstOrDefault(i => i.ContainsPlayer(teamId, playerId));
        }

        /// <summary>
        /// Applies a live recovery by appending it to the end of the log with AddGameAction. The
        /// inserted variant below places it at a relative position instead. Both link the recovery
        /// to its injury as cause.
        /// </summary>
        private void HandleEvent(PlayerRecoveredEvent @event)
        {
            var injury = ActionLog.GetGameAction<Injury>(@event.InjuryId);
            var playerRecovery = new PlayerRecovery(@event.GameActionId, @event.GetTime(gameSetup.Rules), injury);
            AddGameAction(playerRecovery);
            AddCauseLink(playerRecovery, injury);
        }

        #region Edit Injury

        /// <summary>
        /// Edits an injury's team, player, on/off-pitch flag or phase time. It may first publish a
        /// delete event for the injury's recovery. Once the injury's time has changed, it asks for
        /// actions to be repositioned.
        /// </summary>
        internal void EditInjury(int injuryId, TeamId teamId, bool isOffPitch, int? playerId, TimeSpan gameTime,
            DateTime editTimeUtc)
        {
            var injury = ActionLog.GetGameAction<Injury>(injuryId);

            // when editing, we only check if the player is active to ensure the player exists - we don't care if the player was currently on the pitch,
            // because we assume that it is an editorial error, and if the player _is_ on the pitch currently, it is just that any future edit of a player joining won't go through until after this one
            if (playerId.HasValue)
            {
                // The player is only checked when one is given, so an edit can clear the player
                // altogether.
                ValidatePlayerIsActive(teamId, playerId.Value);
            }

            var oldGameTime = injury.GameTime;
            // The edited time keeps the injury's original period and actual UTC time, so only the
            // phase time within that period changes.
            var newGameTime = GetGameTime(oldGameTime.Period.Id, gameTime, oldGameTime.ActualTimeUtc);
            ValidateEditedTimeForActionInPeriodBreak(injury, oldGameTime, newGameTime);

            // A recovery is only valid for an off-pitch injury with a named player, as
            // ValidateInjuryForRecovery requires. If the edit sets the injury back on the pitch or
            // removes the player, its existing recovery is deleted. Deletion happens before the
            // no-change check. In that case a field is always changing anyway, so the edit still
            // proceeds.
            if (injury.IsRecovered)
            {
                // if we are editing the injury to recovered, the edit recovery logic will happen in the edit recovery event
                if (!isOffPitch || !playerId.HasValue)
                {
                    DeleteInjuryRecovery(injury, editTimeUtc);
                }
            }

            // Only edit Injury if team/player/location or phase time has changed
            if (injury.Team.Id == teamId && injury.IsOffPitch == isOffPitch && injury.PlayerId == playerId &&
                injury.GameTime.Time == gameTime)
            {
                // Nothing has changed, so no event is published and no actions are moved.
                return;
            }

            PublishEvent(new InjuryEditedEvent
            {
                GameActionId = injuryId,
                EditTimeUtc = editTimeUtc,
                TeamId = teamId,
                IsOffPitch = isOffPitch,
                PlayerId = playerId,
                PhaseTime = gameTime,
            });
            // oldGameTime still refers to the previous GameTime object, because the handler
            // assigns a new GameTime rather than changing the existing one.
            MoveGameActionsIfRequired(oldGameTime, injury.GameTime, injury);
        }

        /// <summary>
        /// Overwrites team, player and pitch flag from the event. It rebuilds the game time from
        /// the event's phase time while keeping the period and actual UTC time.
        /// </summary>
        private void HandleEvent(InjuryEditedEvent @event)
        {
            var injury = ActionLog.GetGameAction<Injury>(@event.GameActionId);
            injury.SetTeam(gameSetup.GetTeam(@event.TeamId));
            injury.PlayerId = @event.PlayerId;
            injury.IsOffPitch = @event.IsOffPitch;
            injury.GameTime = new GameTime(injury.GameTime.Period, @event.PhaseTime, injury.GameTime.ActualTimeUtc);
        }

        #endregion

        /// <summary>
        /// Inserts an injury at a position relative to existing actions and returns the new action
        /// id. The team must exist, and a named player must be active in that team.
        /// </summary>
        internal int InsertInjury(GameActionRelativePosition position, TeamId teamId, bool isOffPitch, int? playerId, TimeSpan gameTime,
            DateTime insertedAtUtc)
        {
            var team = RequireTeam(teamId);
            if (playerId.HasValue)
            {
                team.ValidatePlayerIsActive(playerId.Value);
            }

            // The stored time is derived from the insert position together with the given phase
            // time, not from the phase time alone.
            var gameActionGameTimeUtc = GetInsertedActionGameTime(position, gameTime);
            // The id is reserved before publishing so the same value can be written into the event
            // and returned to the caller.
            var newGameActionId = GetNextGameActionId();
            PublishEvent(new InjuryInsertedEvent
            {
                GameActionId = newGameActionId,
                GameActionRelativePosition = position.Translate(),
                InsertTimeUtc = insertedAtUtc,
                IsOffPitch = isOffPitch,
                PlayerId = playerId,
                TeamId = team.Id,
                GameTime = gameActionGameTimeUtc.Translate()
            });

            return newGameActionId;
        }

        /// <summary>
        /// Builds the injury from the event and places it with InsertGameAction at the translated
        /// relative position.
        /// </summary>
        private void HandleEvent(InjuryInsertedEvent @event)
        {
            var injury = new Injury(@event.GameActionId, @event.GetTime(gameSetup.Rules), gameSetup.GetTeam(@event.TeamId))
            {
                IsOffPitch = @event.IsOffPitch, PlayerId = @event.PlayerId
            };
            InsertGameAction(@event.GameActionRelativePosition.Translate(), injury);
        }

        /// <summary>
        /// Inserts a recovery for an existing injury and returns its new id. The injury must pass
        /// ValidateInjuryForRecovery before any event is published.
        /// </summary>
        public int InsertPlayerRecovery(GameActionRelativePosition position, int injuryId, TimeSpan gameTime, DateTime insertedAtUtc)
        {
            var injury = ActionLog.GetGameAction<Injury>(injuryId);
            ValidateInjuryForRecovery(injury);

            var gameActionGameTimeUtc = GetInsertedActionGameTime(position, gameTime);
            var newGameActionId = GetNextGameActionId();
            PublishEvent(new PlayerRecoveryInsertedEvent
            {
                GameActionId = newGameActionId,
                GameActionRelativePosition = position.Translate(),
                InsertTimeUtc = insertedAtUtc,
                InjuryId = injuryId,
                GameTime = gameActionGameTimeUtc.Translate()
            });

            return newGameActionId;
        }

        /// <summary>
        /// Checks run in a fixed order: the injury must be off the pitch, must name a player, and
        /// must not already be recovered. The player check comes before the recovered check because
        /// that error message reads the player's number, name and surname through PlayerId.Value.
        /// </summary>
        private void ValidateInjuryForRecovery(Injury injury)
        {
            if (!injury.IsOffPitch)
            {
                throw ErrorCodes.Injury.InjuredPlayerHasNotLeftThePitch.Exception(Properties.Resources
                    .Fixture_Injured_player_has_not_left_the_pitch);
            }

            if (!injury.PlayerId.HasValue)
            {
                throw ErrorCodes.Injury.InjuredPlayerNotSpecified.Exception(Properties.Resources
                    .Fixture_Injured_player_not_specified);
            }

            if (injury.IsRecovered)
            {
                var playerOff = injury.Team.GetPlayer(injury.PlayerId.Value);
                throw ErrorCodes.Injury.InjuredPlayerAlreadyRecovered.Exception(string.Format(Properties.Resources
                    .Fixture_Injured_player_has_already_recovered, playerOff.PlayingNumber,
                    playerOff.Name, playerOff.Surname));
            }
        }

        /// <summary>
        /// Same as the live recovery handler, except that the recovery goes in at the event's
        /// relative position rather than at the end.
        /// </summary>
        private void HandleEvent(PlayerRecoveryInsertedEvent @event)
        {
            var injury = ActionLog.GetGameAction<Injury>(@event.InjuryId);
            var playerRecovery = new PlayerRecovery(@event.GameActionId, @event.GetTime(gameSetup.Rules), injury);
            InsertGameAction(@event.GameActionRelativePosition.Translate(), playerRecovery);
            AddCauseLink(playerRecovery, injury);
        }

        #region Edit Player Recovery

        /// <summary>
        /// Moves a recovery to another injury and/or changes its phase time. Unlike the other edits
        /// there is no no-change check, so an event is always published. The new injury is looked
        /// up before anything else, so its id must refer to an existing injury.
        /// </summary>
        public void EditPlayerRecovery(int recoveryId, int newInjuryId, TimeSpan phaseTime, DateTime editTimeUtc)
        {
            var playerRecovery = ActionLog.GetGameAction<PlayerRecovery>(recoveryId);
            var oldGameTime = playerRecovery.GameTime;
            var newInjury = ActionLog.GetGameAction<Injury>(newInjuryId);

            // The new injury is validated only when it differs from the current one. Keeping the
            // same injury skips the off-pitch, player and already-recovered checks.
            if (playerRecovery.Injury.Id != newInjuryId)
            {
                // Removing link to previous injury and adding new one
                RemoveCauseLink(playerRecovery.Injury);

                ValidateInjuryForRecovery(newInjury);
            }

            PublishEvent(new PlayerRecoveryEditedEvent
            {
                EditTimeUtc = editTimeUtc,
                GameActionId = recoveryId,
                InjuryId = newInjuryId,
                PhaseTime = phaseTime,
            });
            // playerRecovery.GameTime is read again after publishing, so repositioning uses
            // whatever time the edit handler has set.
            MoveGameActionsIfRequired(oldGameTime, playerRecovery.GameTime, playerRecovery);
        }

        /// <summary>
        /// Reassigns the injury, rebuilds the game time in the same period with the same actual UTC
        /// time, and refreshes the cause link to point at the event's injury.
        /// </summary>
        private void HandleEvent(PlayerRecoveryEditedEvent @event)
        {
            var playerRecovery = ActionLog.GetGameAction<PlayerRecovery>(@event.GameActionId);
            playerRecovery.Injury = ActionLog.GetGameAction<Injury>(@event.InjuryId);
            playerRecovery.GameTime = new GameTime(playerRecovery.GameTime.Period, @event.PhaseTime,
                playerRecovery.GameTime.ActualTimeUtc);
            UpdateCauseLink(playerRecovery, @event.InjuryId);
        }

        #endregion

        /// <summary>
        /// Publishes the recovery's own delete event only when the injury is recovered. The cast
        /// requires that the injury's EffectedAction is a PlayerRecovery in that state.
        /// </summary>
        private void DeleteInjuryRecovery(Injury injury, DateTime timeStampUtc)
        {
            if (injury.IsRecovered)
            {
                PublishEvent(((PlayerRecovery)injury.EffectedAction!).CreateDeleteEvent(Id, timeStampUtc));
            }
        }

        #endregion

        #region Corners

        /// <summary>
        /// Records a live corner. The event time is the current UTC clock, and the next action id
        /// is taken inside the event initialiser.
        /// </summary>
        public void AddCorner(GameTime gameTime, TeamId teamId)
        {
            PublishEvent(new CornerAddedEvent
            {
                ActualTimeUtc = gameTime.ActualTimeUtc,
                FixtureId = Id,
                UtcEventTime = DateTime.UtcNow,
                GameTime = gameTime.Translate(),
                GameActionId = GetNextGameActionId(),
                TeamId = teamId,
            });
        }

        private void HandleEvent(CornerAddedEvent @event)
        {
            // Rebuilds the game time from the event's phase, phase time and actual UTC time, then
            // appends the corner to the end of the log.
            var gameTime = GetGameTime(@event.GameTime.Phase.Translate(), @event.GameTime.Time, @event.ActualTimeUtc);
            AddGameAction(new CornerAction(@event.GameActionId, gameTime, gameSetup.GetTeam(@event.TeamId)));
        }

        /// <summary>
        /// Publishes only when the location actually changes, so assigning the same location again
        /// adds no event.
        /// </summary>
        public void AssignPitchCorner(int gameActionId, Location pitchLocation)
        {
            var currentCorner = ActionLog.GetGameAction<CornerAction>(gameActionId);
            if (currentCorner.PitchLocation != pitchLocation)
            {
                PublishEvent(new PitchCornerAssignedEvent(Id, DateTime.UtcNow, gameActionId, pitchLocation.Translate()));
            }
        }

        private void HandleEvent(PitchCornerAssignedEvent @event)
        {
            var gameActionId = @event.GameActionId;
            var cornerAction = ActionLog.GetGameAction<CornerAction>(gameActionId);
            cornerAction.PitchLocation = @event.PitchLocation.Translate();
        }

        #region Edit Corner

        /// <summary>
        /// Edits conceded time, taken time, landing location, team and pitch location. timeStampUtc
        /// becomes the edit time, while the event's own time is the current UTC clock.
        /// </summary>
        public void EditCorner(int gameActionId, DateTime timeStampUtc, TimeSpan concededGameTime,
            TimeSpan takenGameTime, Location takenLocation, TeamId teamId, Location pitchLocation)
        {
            var cornerAction = ActionLog.GetGameAction<CornerAction>(gameActionId);
            var oldGameTime = cornerAction.GameTime;
            
            // Only edit when game time, takenGameTime, Taken Location, Team or pitch location have changed
            if (cornerAction.GameTime.Time == concededGameTime
                && cornerAction.TakenDetails?.TakenGameTime.Time == takenGameTime
                && cornerAction.TakenDetails?.BallLandingLocation == takenLocation
                && cornerAction.Team.Id == teamId
                && cornerAction.PitchLocation == pitchLocation)
            {
                return;
            }

            PublishEvent(new CornerEditedEvent(Id, DateTime.UtcNow, gameActionId, timeStampUtc, concededGameTime,
                takenGameTime, takenLocation.Translate(), teamId, pitchLocation.Translate()));

            MoveGameActionsIfRequired(oldGameTime, cornerAction.GameTime, cornerAction);
        }

        /// <summary>
        /// Creates TakenDetails if the corner has none, then fills them. The taken time uses the
        /// corner's period and actual UTC time with the event's taken phase time. Every edited
        /// corner is marked confirmed.
        /// </summary>
        private void HandleEvent(CornerEditedEvent @event)
        {
            var cornerAction = ActionLog.GetGameAction<CornerAction>(@event.GameActionId);
            cornerAction.CornerForTeam = gameSetup.GetTeam(@event.TeamId);
            cornerAction.PitchLocation = @event.PitchLocation.Translate();
            cornerAction.GameTime = new GameTime(cornerAction.GameTime.Period, @event.PhaseTime,
                cornerAction.GameTime.ActualTimeUtc);
            cornerAction.TakenDetails ??= new TakenDetails();
            cornerAction.TakenDetails.TakenGameTime = new GameTime(cornerAction.GameTime.Period, @event.TakenPhaseTime,
                cornerAction.GameTime.ActualTimeUtc);
            cornerAction.TakenDetails.BallLandingLocation = @event.TakenLocation.Translate();
            cornerAction.IsConfirmed = true;
        }

        #endregion

        #region Insert Corner

        /// <summary>
        /// Inserts a confirmed corner and returns its id. The conceded and taken times are checked
        /// for consistency first. Only the conceded time is resolved against the insert position,
        /// and the taken time travels as a raw phase time.
        /// </summary>
        public int InsertCorner(DateTime insertedTimeUtc, TeamId teamId, Location pitchLocation, Location takenLocation,
            TimeSpan concededGameTime, TimeSpan takenGameTime, GameActionRelativePosition position)
        {
            ValidateActionTimeConsistency(concededGameTime, takenGameTime);

            var gameActionGameTimeUtc = GetInsertedActionGameTime(position, concededGameTime);
            var newGameActionId = GetNextGameActionId();

            PublishEvent(new CornerInsertedEvent(Id, DateTime.UtcNow, newGameActionId, insertedTimeUtc, gameActionGameTimeUtc.Translate(),
                takenGameTime, takenLocation.Translate(), teamId, pitchLocation.Translate(), position.Translate()));
            return newGameActionId;
        }

        /// <summary>
        /// The taken time is resolved with the inserted action's phase and the event's insert UTC
        /// time. This differs from the edit handler, which reuses the corner's actual UTC time.
        /// </summary>
        private void HandleEvent(CornerInsertedEvent @event)
        {
            var cornerAction = new CornerAction(@event.GameActionId, @event.GetTime(gameSetup.Rules),
                gameSetup.GetTeam(@event.TeamId))
            {
                PitchLocation = @event.PitchLocation.Translate(),
                TakenDetails = new TakenDetails
                {
                    BallLandingLocation = @event.TakenLocation.Translate(),
                    TakenGameTime = GetGameTime(@event.GameTime.Phase.Translate(), @event.TakenGameTime,
                        @event.InsertTimeUtc)
                },
                IsConfirmed = true
            };
            InsertGameAction(@event.GameActionRelativePosition.Translate(), cornerAction);
        }

        #endregion

        #endregion

        #region ThrowIn

        /// <summary>
        /// A throw-in is rejected unless a team is specified, and then published with the next
        /// action id and the current UTC clock as event time.
        /// </summary>
        internal void AddThrowIn(GameTime gameTime, TeamId teamId)
        {
            ValidateTeamMustBeSpecified(teamId);
            PublishEvent(new ThrowInAddedEvent(Id, DateTime.UtcNow, GetNextGameActionId(), gameTime.Translate(), gameTime.ActualTimeUtc, teamId));
        }

        private void HandleEvent(ThrowInAddedEvent @event)
        {
            var throwIn = new ThrowIn(@event.GameActionId, @event.GetTime(gameSetup.Rules), gameSetup.GetTeam(@event.TeamId));
            AddGameAction(throwIn);
        }

        /// <summary>
        /// Sets where a throw-in was taken. It rejects any location whose Y fails the same NotIn(0,
        /// 100) side-of-pitch check used by InsertThrowIn. Unlike AssignPitchCorner, it publishes
        /// even when the location is unchanged.
        /// </summary>
        internal void AssignThrowInLocation(int throwInId, Location pitchLocation)
        {
            var throwIn = ActionLog.GetGameAction<ThrowIn>(throwInId);
            if (pitchLocation.Y.NotIn(0, 100))
            {
                throw ErrorCodes.ThrowIn.ThrowInMustBeLocatedOnThePitchSide.Exception(Properties.Resources.Fixture_AssignThrowInLocation_Throw_in_must_be_located_on_the_side_of_the_pitch);
            }
            PublishEvent(new ThrowInPitchLocationAssignedEvent(Id, DateTime.UtcNow, throwInId, pitchLocation.Translate()));
        }

        private void HandleEvent(ThrowInPitchLocationAssignedEvent @event)
        {
            var throwIn = ActionLog.GetGameAction<ThrowIn>(@event.GameActionId);
            throwIn.ThrowInLocation = @event.PitchLocation.Translate();
        }

        #region Edit ThrowIn

        /// <summary>
        /// Validates the conceded and taken times before comparing fields, so inconsistent times
        /// throw even when nothing else would change.
        /// </summary>
        internal void EditThrowIn(int throwInId, DateTime dateTimeUtc, TimeSpan concededGameTime,
            TimeSpan takenGameTime, TeamId teamId, Location location, Location takenLocation)
        {
            var throwIn = ActionLog.GetGameAction<ThrowIn>(throwInId);
            ValidateActionTimeConsistency(concededGameTime, takenGameTime);

            // Only edit when game time, taken time, team, location or taken location have changed
            if (throwIn.TakenDetails?.TakenGameTime.Time == takenGameTime
                && throwIn.GameTime.Time == concededGameTime
                && throwIn.Team.Id == teamId
                && throwIn.ThrowInLocation == location
                && throwIn.TakenDetails?.BallLandingLocation == takenLocation)
            {
                return;
            }

            // Captured only after the no-change check, since that path returns without moving
            // anything.
            var oldGameTime = throwIn.GameTime;
            PublishEvent(new ThrowInEditedEvent(Id, DateTime.UtcNow, throwInId, dateTimeUtc, concededGameTime,
                teamId, takenGameTime, location.Translate(), takenLocation.Translate()));
            MoveGameActionsIfRequired(oldGameTime, throwIn.GameTime, throwIn);
        }

        /// <summary>
        /// Replaces team and location, creates TakenDetails when missing, and rebuilds both times
        /// in the existing period with the existing actual UTC time. Unlike the corner edit,
        /// nothing here marks the action confirmed.
        /// </summary>
        private void HandleEvent(ThrowInEditedEvent @event)
        {
            var throwIn = ActionLog.GetGameAction<ThrowIn>(@event.GameActionId);
            throwIn.ThrowInTeam = gameSetup.GetTeam(@event.TeamId);
            throwIn.ThrowInLocation = @event.ThrowInLocation.Translate();
            throwIn.TakenDetails ??= new TakenDetails();
            throwIn.GameTime = new GameTime(throwIn.GameTime.Period, @event.PhaseTime, throwIn.GameTime.ActualTimeUtc);
            throwIn.TakenDetails.TakenGameTime = new GameTime(throwIn.GameTime.Period, @event.TakenPhaseTime,
                throwIn.GameTime.ActualTimeUtc);
            throwIn.TakenDetails.BallLandingLocation = @event.TakenLocation.Translate();
        }

        #endregion

        /// <summary>
        /// Inserts a throw-in and returns its id. The side-of-pitch location check runs before the
        /// time consistency check, so a bad location is reported first. The throw-in's game time is
        /// resolved against the insert position, and the taken time is sent as a raw phase time.
        /// </summary>
        internal int InsertThrowIn(TimeSpan gameTime, TimeSpan takenTime, DateTime insertTimeUtc, TeamId teamId, Location location,
            Location takenLocation, GameActionRelativePosition position)
        {
            if (location.Y.NotIn(0, 100))
            {
                throw ErrorCodes.ThrowIn.ThrowInMustBeLocatedOnThePitchSide.Exception(Properties.Resources.Fixture_AssignThrowInLocation_Throw_in_must_be_located_on_the_side_of_the_pitch);
            }
            ValidateActionTimeConsistency(gameTime, takenTime);

            var gameActionGameTimeUtc = GetInsertedActionGameTime(position, gameTime);
            var newGameActionId = GetNextGameActionId();

            PublishEvent(new ThrowInInsertedEvent(Id, DateTime.UtcNow, newGameActionId, insertTimeUtc, gameActionGameTimeUtc.Translate(),
                position.Translate(), teamId, location.Translate(), takenLocation.Translate(), takenTime));
            return newGameActionId;
        }

        #endregion
    }
}
