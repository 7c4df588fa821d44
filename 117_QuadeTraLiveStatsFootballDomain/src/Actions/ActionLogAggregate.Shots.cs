/*
 * Applies edits to a game's action log through events: shots, phase ends, the game finish,
 * kick-offs, abandonment and cards. Each command method reads the current action, compares it with
 * the requested values and publishes an event only when something differs. A matching private
 * HandleEvent overload then applies that event to the action in the log. Insert methods reserve an
 * id with GetNextGameActionId, derive the game time from the relative position and return the id.
 * Edits that can change a game time capture the old time first, then call
 * MoveGameActionsIfRequired with it and the action's time as read after publishing.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Actions.Cards;
using QuadeTra.LiveStats.Football.Domain.Actions.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.Actions.KickOffs;
using QuadeTra.LiveStats.Football.Domain.Actions.Penalties;
using QuadeTra.LiveStats.Football.Domain.Actions.Shots;
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Cards;
using QuadeTra.LiveStats.Football.Domain.Events.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.Events.KickOffs;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Setup;
using QuadeTra.LiveStats.Football.Shared;
using QuadeTra.LiveStats.Football.Domain.State;
using QuadeTra.LiveStats.Football.Domain.Translators;
using GameTime = QuadeTra.LiveStats.Football.Domain.Clocks.GameTime;

namespace QuadeTra.LiveStats.Football.Domain.Actions
{
    internal partial class ActionLogAggregate : AggregateBase
    {

        /// <summary>
        /// Publishes only when the zone or the location inside it differs from the shot's current
        /// values, so repeating the same assignment adds no event. A null zone is a real value
        /// here: passing null for a shot that has a zone publishes an event that clears it.
        /// </summary>
        internal void AssignShotOutcomeZone(int shotId, ShotOutcomeZone? zone, Location locationWithinZone)
        {
            var shot = ActionLog.GetGameAction<Shot>(shotId);
            if (shot.OutcomeZone != zone || shot.LocationWithinOutcomeZone != locationWithinZone)
            {
                PublishEvent(
                    new ShotOutcomeLocationAssignedEvent
                    {
                        GameActionId = shotId,
                        LocationWithinZone = EventTranslator.Translate(locationWithinZone),
                        Zone = zone
                    });
            }
        }

        private void HandleEvent(ShotOutcomeLocationAssignedEvent @event)
        {
            // The location travels in its event form, so it is translated back before it is stored
            // on the shot.
            var action = ActionLog.GetGameAction<Shot>(@event.GameActionId);
            action.OutcomeZone = @event.Zone;
            action.LocationWithinOutcomeZone = EventTranslator.Translate(@event.LocationWithinZone);
        }

        internal void AssignShotPitchLocation(int shotId, Location location)
        {
            // Same change-only rule as the outcome zone: an unchanged pitch location publishes
            // nothing.
            if (ActionLog.GetGameAction<Shot>(shotId).PitchLocation != location)
            {
                PublishEvent(
                    new ShotPitchLocationAssignedEvent
                    {
                        GameActionId = shotId,
                        Location = EventTranslator.Translate(location)
                    });
            }
        }

        private void HandleEvent(ShotPitchLocationAssignedEvent @event)
        {
            ActionLog.GetGameAction<Shot>(@event.GameActionId).PitchLocation = EventTranslator.Translate(@event.Location);
        }

        /// <summary>
        /// The save flag and the team-save flag are compared together, so a change to either one
        /// publishes a single event carrying both values.
        /// </summary>
        internal void AssignSaveOnShot(int shotId, bool shotWasSaved, bool isTeamSave)
        {
            var shot = ActionLog.GetGameAction<Shot>(shotId);
            // The shot's saved state can be null, since edits and inserts set it from a nullable
            // value; a null never equals true or false, so the first save assignment on such a
            // shot always publishes.
            if (shotWasSaved != shot.WasSaved || shot.IsTeamSave != isTeamSave)
            {
                PublishEvent(
                    new ShotSaveAssignedEvent
                    {
                        GameActionId = shotId,
                        WasSaved = shotWasSaved,
                        IsTeamSave = isTeamSave,
                    });
            }
        }

        private void HandleEvent(ShotSaveAssignedEvent @event)
        {
            var shot = ActionLog.GetGameAction<Shot>(@event.GameActionId);
            shot.WasSaved = @event.WasSaved;
            shot.IsTeamSave = @event.IsTeamSave;
        }

        /// <summary>
        /// Replaces all editable fields of a shot at once: if any one of the nine compared values
        /// differs, one ShotEditedEvent carries the full new set, including fields that did not
        /// change.
        /// </summary>
        internal void EditShot(int shotId, DateTime editedAtUtc, TimeSpan gameTime, TeamId teamId, int playerId, ShotOutcome outcome, ShotOutcomeZone? shotOutcomeZone, Location locationWithinSection, Location pitchLocation, bool? wasSaved, bool isTeamSave)
        {
            var shot = ActionLog.GetGameAction<Shot>(shotId);
            // Captured before publishing because the handler replaces shot.GameTime with a new
            // GameTime, so the value read afterwards is the edited time.
            var oldGameTime = shot.GameTime;
            // Only the time within the phase is compared; the period cannot be changed here, and
            // the handler keeps it.
            if ( shot.GameTime.Time == gameTime &&
                 shot.Team.Id == teamId       &&
                 shot.PlayerId == playerId    &&
                 shot.ShotOutcome == outcome  &&
                 shot.OutcomeZone == shotOutcomeZone &&
                 shot.LocationWithinOutcomeZone == locationWithinSection &&
                 shot.PitchLocation == pitchLocation &&
                 shot.WasSaved == wasSaved &&
                 shot.IsTeamSave == isTeamSave)
                return;
            PublishEvent(
                new ShotEditedEvent
                {
                    GameActionId = shotId,
                    EditTimeUtc = editedAtUtc,
                    PhaseTime = gameTime,
                    TeamId = teamId,
                    PlayerId = playerId,
                    Outcome = outcome,
                    OutcomeZone = shotOutcomeZone,
                    LocationWithinSection = EventTranslator.Translate(locationWithinSection),
                    PitchLocation = EventTranslator.Translate(pitchLocation),
                    WasSaved = wasSaved,
                    IsTeamSave = isTeamSave,                    
                });
            // Compares the time captured before the event with the time read after it. For
            // example, a shot moved from 23:00 to 25:00 in the same period passes 23:00 and 25:00,
            // and the shot itself is the only action passed to move.
            MoveGameActionsIfRequired(oldGameTime, shot.GameTime, new[] { shot });
        }

        private void HandleEvent(ShotEditedEvent @event)
        {
            var action = ActionLog.GetGameAction<Shot>(@event.GameActionId);
            // Keeps the existing period and actual UTC time and swaps in only the edited phase
            // time.
            action.GameTime =
                new GameTime(action.GameTime.Period, @event.PhaseTime, action.GameTime.ActualTimeUtc);
            // The event stores only a team id, so the team object is looked up in the game setup
            // each time the event is applied.
            action.SetTeam(gameSetup.GetTeam(@event.TeamId));
            action.PlayerId = @event.PlayerId;
            action.ShotOutcome = @event.Outcome;
            action.OutcomeZone = @event.OutcomeZone;
            action.LocationWithinOutcomeZone = EventTranslator.Translate(@event.LocationWithinSection);
            action.PitchLocation = EventTranslator.Translate(@event.PitchLocation);
            action.WasSaved = @event.WasSaved;
            action.IsTeamSave = @event.IsTeamSave;
        }

        /// <summary>
        /// The relative position decides the game time the shot gets, through
        /// GetInsertedActionGameTime. The id is reserved before publishing so it can go into the
        /// event and be returned to the caller.
        /// </summary>
        internal int InsertShot(GameActionRelativePosition position, DateTime insertedAtUtc, TimeSpan gameTime,
                                TeamId teamId, int playerId, ShotOutcome outcome, ShotOutcomeZone? shotOutcomeZone, 
                                Location locationWithinSection, Location pitchLocation, bool? wasSaved, bool isTeamSave)
        {
            var gameTimePhase = GetInsertedActionGameTime(position, gameTime);
            var id = GetNextGameActionId();

            PublishEvent(
                new ShotInsertedEvent
                {
                    GameActionId = id,
                    InsertTimeUtc = insertedAtUtc,
                    GameTime = EventTranslator.Translate(gameTimePhase),
                    GameActionRelativePosition = EventTranslator.Translate(position),
                    TeamId = teamId,
                    PlayerId = playerId,
                    Outcome = outcome,
                    OutcomeZone = shotOutcomeZone,
                    LocationWithinSection = EventTranslator.Translate(locationWithinSection),
                    PitchLocation = EventTranslator.Translate(pitchLocation),
                    WasSaved = wasSaved,
                    IsTeamSave = isTeamSave,
                   });
            return id;
        }

        private void HandleEvent(ShotInsertedEvent @event)
        {
            // The game time comes from the event via the rules in the game setup, not from the
            // aggregate's current clock.
            var action = new Shot(@event.GameActionId, @event.GetTime(gameSetup.Rules), gameSetup.GetTeam(@event.TeamId))
                             {
                                 PitchLocation = EventTranslator.Translate(@event.PitchLocation),
                                 LocationWithinOutcomeZone = EventTranslator.Translate(@event.LocationWithinSection),
                                 OutcomeZone = @event.OutcomeZone,
                                 ShotOutcome = @event.Outcome,
                                 PlayerId = @event.PlayerId,
                                 WasSaved = @event.WasSaved,
                                 IsTeamSave = @event.IsTeamSave,
                             };
            action.SetTeam(gameSetup.GetTeam(@event.TeamId));
            // The shot goes into the log at the point the translated relative position names, not
            // at the end of the log.
            InsertGameAction(EventTranslator.Translate(@event.GameActionRelativePosition), action);
        }

        /// <summary>
        /// The early return checks the current period's end time, not the phase the id refers to.
        /// If that time is unchanged, neither the phase end nor the game finish is edited.
        /// </summary>
        public void EditPhaseEndAndFinish(int id, DateTime timeStampUtc, TimeSpan phaseEndTime)
        {
            if (gameState.CurrentPeriod.EndedTime == phaseEndTime)
                return;
            PublishLastPhaseEndEdit(id, timeStampUtc, phaseEndTime);
            // LastOrDefault takes the latest GameFinish in log order. If there is none, only the
            // phase end edit is published. If there is one, it is given the same new time as the
            // phase end, so a phase end moved to 95:00 also moves the finish to 95:00.
            var gameFinishAction = GameActions.LastOrDefault(a => a is GameFinish);
            if (gameFinishAction is not null)
            {
                PublishEvent(
                       new GameFinishEditedEvent
                       {
                           GameActionId = gameFinishAction.Id,
                           GameTime = phaseEndTime,
                           EditTimeUtc = timeStampUtc
                       });
            }
        }
        
        /// <summary>
        /// The same change check and phase end edit as EditPhaseEndAndFinish, but any game finish
        /// action keeps its time.
        /// </summary>
        public void EditPhaseEnd(int id, DateTime timeStampUtc, TimeSpan phaseEndTime)
        {
            if (gameState.CurrentPeriod.EndedTime == phaseEndTime)
                return;
            PublishLastPhaseEndEdit(id, timeStampUtc, phaseEndTime);
        }

        private void PublishLastPhaseEndEdit(int id, DateTime timeStampUtc, TimeSpan phaseEndTime)
        {
            PublishEvent(
                new PhaseEndEditedEvent
                {
                    GameActionId = id,
                    EditTimeUtc = timeStampUtc,
                    GameTime = phaseEndTime
                });
        }

        private void HandleEvent(GameAbandonedEvent @event)
        {
            // The abandon time is built from the event's phase, phase time and actual UTC time.
            // The action is then appended with AddGameAction instead of being placed by a relative
            // position.
            var gameTime = GetGameTime(EventTranslator.Translate(@event.GameTime.Phase), @event.GameTime.Time, @event.ActualTimeUtc);
            var action = new GameAbandon(@event.GameActionId, gameTime)
                             {
                                 Reason = @event.Reason,
                                 Type = @event.Type,
                             };
            AddGameAction(action);
        }

        public void EditGameKickOff(int kickOffId, TeamId teamKickedOff, DateTime timeStampUtc)
        {
            // RequireTeam resolves the team before the comparison, and the comparison is against
            // the kick-off's team object. If the kicking team is unchanged, nothing is published.
            var kickOff = ActionLog.GetGameAction<GameStart>(kickOffId);
            var kickingTeam = RequireTeam(teamKickedOff);
            if (kickOff.Team == kickingTeam) return;
            PublishEvent(new GameStartEditedEvent
            {
                GameActionId = kickOffId,
                EditTimeUtc = timeStampUtc,
                TeamId = kickingTeam.Id,
            });
        }

        private void HandleEvent(GameStartEditedEvent @event)
        {
            var kickOff = ActionLog.GetGameAction<GameStart>(@event.GameActionId);
            var teamId = @event.TeamId;
            // Only the team changes; the kick-off's game time stays as it was.
            kickOff.SetTeam(gameSetup.GetTeam(teamId));
        } 
        
        private void HandleEvent(GameStartedEvent @event)
        {
            var gameTime = GetGameTime(EventTranslator.Translate(@event.GameTime.Phase), @event.GameTime.Time, @event.ActualTimeUtc);
            // The kicking team is taken from gameState.RegularPhaseKickOffTeam when the event is
            // applied, not from a value stored in the event.
            AddGameAction(new GameStart(@event.GameActionId, gameTime, gameSetup.GetTeam(gameState.RegularPhaseKickOffTeam)));
        }

        internal void KickOffGameAfterScoring(int goalId, GameTime gameTime, TeamId teamId)
        {
            // The id is drawn inside the event initializer and not returned, so callers cannot
            // learn the kick-off's id from this method.
            PublishEvent(new KickedOffAfterScoringEvent
            {
                GameActionId = GetNextGameActionId(),
                ActualTimeUtc = gameTime.ActualTimeUtc,
                GameTime = EventTranslator.Translate(gameTime),
                ScoringActionId = goalId,
                TeamId = teamId,
            });
        }
        
        private void HandleEvent(KickedOffAfterScoringEvent @event)
        {
            // The kick-off is appended first, then linked to the scoring action as its cause. The
            // scoring action id must name an action that can be fetched as an ICause.
            var gameAction = new KickOffAfterScoring(@event.GameActionId, @event.GetTime(gameSetup.Rules), gameSetup.GetTeam(@event.TeamId));
            AddGameAction(gameAction);
            var causedAction = GetGameAction<ICause>(@event.ScoringActionId);
            AddCauseLink(gameAction, causedAction);
        }
        
        internal void EditKickOffAfterScoring(int kickOffId, int scoringActionId, TeamId teamId, TimeSpan gameTime, DateTime editedAtUtc)
        {
            var kickOff = ActionLog.GetGameAction<KickOffAfterScoring>(kickOffId);
            var oldGameTime = kickOff.GameTime;
            // Skips publishing only when the time, the team and the linked scoring action all
            // match. A kick-off with no caused action yields null, which never equals an int id,
            // so it always publishes.
            if (kickOff.GameTime.Time == gameTime && kickOff.Team.Id == teamId)
            {
                if (kickOff.CausedAction?.Id == scoringActionId)
                    return;
            }
            PublishEvent(
                new KickOffAfterScoringEditedEvent
                {
                    GameActionId = kickOffId,
                    ScoringActionId = scoringActionId,
                    EditTimeUtc = editedAtUtc,
                    PhaseTime = gameTime,
                    TeamId = teamId,
                });
            // As in EditShot, this compares the time before the event with the kick-off's time
            // afterwards to decide whether actions need moving.
            MoveGameActionsIfRequired(oldGameTime, kickOff.GameTime, new[] { kickOff });
        }

        private void HandleEvent(KickOffAfterScoringEditedEvent @event)
        {
            var action = ActionLog.GetGameAction<KickOffAfterScoring>(@event.GameActionId);
            action.GameTime = new GameTime(action.GameTime.Period, @event.PhaseTime, action.GameTime.ActualTimeUtc);
            action.SetTeam(gameSetup.GetTeam(@event.TeamId));
            // UpdateCauseLink is called with only the scoring action id, so the link is set from
            // that id each time the edit is applied.
            UpdateCauseLink(action, @event.ScoringActionId);
        }

        internal int InsertKickOffAfterScoring(int scoringActionId, TeamId teamId, TimeSpan gameTime, DateTime insertedAtUtc, GameActionRelativePosition position)
        {
            var gameTimePhase = GetInsertedActionGameTime(position, gameTime);
            var id = GetNextGameActionId();
            PublishEvent(
                new KickOffAfterScoringInsertedEvent
                {
                    GameActionId = id,
                    ScoringActionId = scoringActionId,
                    InsertTimeUtc = insertedAtUtc,
                    GameTime = EventTranslator.Translate(gameTimePhase),
                    TeamId = teamId,
                    GameActionRelativePosition = EventTranslator.Translate(position),
                });
            return id;
        }

        private void HandleEvent(KickOffAfterScoringInsertedEvent @event)
        {
            var action = new KickOffAfterScoring(@event.GameActionId, @event.GetTime(gameSetup.Rules), gameSetup.GetTeam(@event.TeamId));
            // The cause link is set before the kick-off is inserted into the log.
            UpdateCauseLink(action, @event.ScoringActionId);
            InsertGameAction(EventTranslator.Translate(@event.GameActionRelativePosition), action);
        }

        internal int AwardCard(GameTime gameTime, TeamId teamId, CardType cardType)
        {
            // The card's time is adjusted with AdjustGameTimeIfInPeriodBreak before it is written
            // into the event, so the adjusted time is both stored and published.
            gameTime = AdjustGameTimeIfInPeriodBreak(gameTime);
            var id = GetNextGameActionId();
            PublishEvent(
                new CardAwardedEvent
                {
                    GameActionId = id, 
                    GameTime = EventTranslator.Translate(gameTime),
                    ActualTimeUtc = gameTime.ActualTimeUtc,
                    TeamId = teamId,
                    CardType = cardType,
                });
            return id;
        }
        
        /// <summary>
        /// Records a card that caused an existing penalty or free kick.
        /// </summary>
        internal void AwardCardCausingAction(DateTime actualTimeUtc, CardType cardType, int effectActionId)
        {
            var effectAction = GetGameAction(effectActionId);
            // A penalty or free kick has its reason cleared before the card is published. Any
            // other kind of action is left unchanged but still gets the card.
            switch (effectAction)
            {
                case Penalty:
                    AssignPenaltyReason(effectActionId, (PenaltyReason?)null);
                    break;
                case FreeKick:
                    AssignFreeKickReason(effectActionId, (FreeKickReason?)null);
                    break;
            }

            PublishEvent(
                new CardCausedActionEvent
                {
                    GameActionId = GetNextGameActionId(), 
                    GameTime = EventTranslator.Translate(effectAction.GameTime),
                    ActualTimeUtc = actualTimeUtc,
                    TeamId = effectAction.Team.Id.Opponent(),
                    CardType = cardType,
                    EffectActionId = effectActionId
                });
        }

        private void HandleEvent(CardAwardedEvent @event)
        {
            var action = new Booking(@event.GameActionId, @event.GetTime(gameSetup.Rules), gameSetup.GetTeam(@event.TeamId), @event.CardType);
            AddGameAction(action);
        }
        
        private void HandleEvent(CardCausedActionEvent @event)
        {
            var causedAction = new Booking(@event.GameActionId, @event.GetTime(gameSetup.Rules), gameSetup.GetTeam(@event.TeamId), @event.CardType);
            // The booking is placed directly before the action it caused. That action is then
            // linked to the booking as its cause and must be fetchable as an IEffect.
            AddGameActionBefore(causedAction, @event.EffectActionId);
            AddCauseLink(GetGameAction<IEffect>(@event.EffectActionId), causedAction);
        }

        internal void AssignCardTypeWithRecalculation(int bookingId, CardType cardType)
        {
            // AssignCardType receives a callback. For a given booking, the callback computes the
            // card type from that booking's team member and team through GetRecalculatedCardType.
            AssignCardType(
                bookingId, 
                cardType, 
                booking =>  GetRecalculatedCardType(cardType, booking.TeamMemberId, booking.Team, bookingId, cardType) );
        }
    }
}
