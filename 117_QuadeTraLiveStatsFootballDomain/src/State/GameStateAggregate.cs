/*
 * Keeps the live state of one football match (game stage, current period, kick-off teams, attack
 * directions, clock, delays, stats reliability and injury time) as an event-sourced aggregate.
 * Public command methods check the current state, then build and publish events. The state is
 * changed only by the private HandleEvent overloads that the constructor registers with the
 * dispatcher. A RulesUpdatedEvent must be applied before any command that reads _rules, and a
 * phase must be set up before commands that dereference CurrentPeriod. The pre-match steps follow
 * this order: setup confirmed, players on pitch, kick-off team, attack direction, prepared, then
 * kick-off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Domain.Events.PenaltyShootouts;
using QuadeTra.LiveStats.Football.Domain.Events.Setup;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Domain.Setup;
using QuadeTra.LiveStats.Football.Domain.State.PhaseStateFlows;
using QuadeTra.LiveStats.Football.Domain.Translators;
using QuadeTra.LiveStats.Football.Shared;
using JetBrains.Annotations;
using AttackDirection = QuadeTra.LiveStats.Football.Domain.Events.AttackDirection;
using GameTime = QuadeTra.LiveStats.Football.Domain.Events.GameTime;
using TeamId = QuadeTra.LiveStats.Football.Domain.Events.TeamId;

namespace QuadeTra.LiveStats.Football.Domain.State
{
    [UsedImplicitly]
    internal sealed partial class GameStateAggregate : AggregateBase
    {
        /// <summary>
        /// Mirrors the last StartClockEvent or StopClockEvent, or the IsClockRunning value of a
        /// PhaseStartedEvent. StartClock and StopClock read it so they don't publish a second start
        /// or stop.
        /// </summary>
        private bool _isClockRunning;
        /// <summary>
        /// Null until a RulesUpdatedEvent is handled. Phase setup, kick-off, next-phase selection
        /// and kick-off team switching all read it.
        /// </summary>
        private Rules _rules;
        /// <summary>
        /// Tracks a pre-game delay and an in-play interruption. Both are cleared through
        /// ClearDelays when either of them is cancelled.
        /// </summary>
        private readonly GameDelayState _gameDelayState;
        /// <summary>
        /// Holds the stats currently flagged as unreliable. It is replaced as a whole on each
        /// StatsCaptureStatusChangedEvent.
        /// </summary>
        private StatsCaptureStatus _statsCaptureStatus;
        /// <summary>
        /// Holds the announced injury time and the game time it was announced at. It is reset to an
        /// empty value once injury time is added.
        /// </summary>
        private PotentialInjuryTime _potentialInjuryTime;
        /// <summary>
        /// Left at its default until KickOffAttackDirectionsChosenEvent is handled. After that,
        /// each switch replaces both teams' values together.
        /// </summary>
        private TeamsValue<AttackDirection> _currentAttackDirections;
        /// <summary>
        /// One start-state flow per phase. An entry set to null after a setup is deleted is treated
        /// the same as a missing one by GetPhaseStateFlowOrNew.
        /// </summary>
        private readonly Dictionary<Phase, PhaseStateFlow> _phaseStartFlows;
        /// <summary>
        /// Periods in the order they were set up. After a setup is deleted, the last entry becomes
        /// CurrentPeriod again.
        /// </summary>
        private readonly List<Period> _periods;

        /// <summary>
        /// Kick-off team for regular periods, set by KickOffTeamChosenEvent, GameStartEditedEvent
        /// or PhaseKickOffEditedEvent in a regular phase.
        /// </summary>
        public TeamId RegularPhaseKickOffTeam { get; private set; }

        /// <summary>
        /// Kick-off team for extra-time periods. It is read only when the period type is ExtraTime.
        /// </summary>
        public TeamId ExtraTimePhaseKickOffTeam { get; private set; }

        public Period CurrentPeriod { get; private set; }
        public GameState CurrentGameState { get; private set; }
        /// <summary>
        /// Set when GameFinishedEvent is handled. An edit replaces only the time and keeps the
        /// period and the actual UTC time.
        /// </summary>
        public Clocks.GameTime GameFinishTime { get; private set; }

        internal bool IsGameInterrupted => _gameDelayState.IsInterrupted;
        internal bool IsPenaltyShootoutPlayersConfirmed { get; private set; }

        /// <summary>
        /// Looks up the direction for one team in the pair held in _currentAttackDirections.
        /// </summary>
        internal AttackDirection GetCurrentAttackDirection(TeamId teamId)
        {
            return _currentAttackDirections.GetTeamValue(teamId);
        }

        /// <summary>
        /// Starts in GameState.PreGame and registers one handler per event type, so each published
        /// event reaches the matching HandleEvent overload.
        /// </summary>
        public GameStateAggregate([NotNull] Func<string> fixtureIdProvider, [NotNull] SequencedIdProvider sequencedId,
            [NotNull] EventDispatcher eventDispatcher) :
                base(fixtureIdProvider, sequencedId, eventDispatcher)
        {
            _statsCaptureStatus = new StatsCaptureStatus();
            _potentialInjuryTime = new PotentialInjuryTime();
            CurrentGameState = GameState.PreGame;

            _gameDelayState = new GameDelayState();
            _phaseStartFlows = new Dictionary<Phase, PhaseStateFlow>();
            _periods = new List<Period>();
            
            EventDispatcher.Register<RulesUpdatedEvent>(this, HandleEvent);

            EventDispatcher.Register<SetupConfirmedEvent>(this, HandleEvent);
            EventDispatcher.Register<PlayersEnteredPitchEvent>(this, HandleEvent);
            EventDispatcher.Register<KickOffTeamChosenEvent>(this, HandleEvent);
            EventDispatcher.Register<KickOffAttackDirectionsChosenEvent>(this, HandleEvent);
            EventDispatcher.Register<PreparedForKickOffEvent>(this, HandleEvent);
            EventDispatcher.Register<TeamsAttackDirectionUpdatedEvent>(this, HandleEvent);
            EventDispatcher.Register<TeamsAttackDirectionManuallyUpdatedEvent>(this, HandleEvent);
            
            EventDispatcher.Register<GameStartedEvent>(this, HandleEvent);
            EventDispatcher.Register<GameStartEditedEvent>(this, HandleEvent);

            EventDispatcher.Register<PhaseSetupEvent>(this, HandleEvent);
            EventDispatcher.Register<PhaseSetupDeletedEvent>(this, HandleEvent);
            EventDispatcher.Register<PhaseStartedEvent>(this, HandleEvent);
            EventDispatcher.Register<PhaseKickOffEditedEvent>(this, HandleEvent);
            EventDispatcher.Register<PhaseEndedEvent>(this, HandleEvent);
            EventDispatcher.Register<PhaseEndEditedEvent>(this, HandleEvent);
            EventDispatcher.Register<PhaseConfirmedEvent>(this, HandleEvent);
            
            EventDispatcher.Register<PeriodEndDeletedEvent>(this, HandleEvent);
            EventDispatcher.Register<PeriodStartDeletedEvent>(this, HandleEvent);
            
            EventDispatcher.Register<GameFinishDeletedEvent>(this, HandleEvent);
            EventDispatcher.Register<GameAbandonedEvent>(this, HandleEvent);
            EventDispatcher.Register<GameFinishedEvent>(this, HandleEvent);
            EventDispatcher.Register<GameFinishEditedEvent>(this, HandleEvent);
            EventDispatcher.Register<GameFinalizedEvent>(this, HandleEvent);

            EventDispatcher.Register<GameDelayedEvent>(this, HandleEvent);
            EventDispatcher.Register<GameDelayCanceledEvent>(this, HandleEvent);
            EventDispatcher.Register<GameInterruptedEvent>(this, HandleEvent);
            EventDispatcher.Register<GameInterruptionCanceledEvent>(this, HandleEvent);

            EventDispatcher.Register<StartClockEvent>(this, HandleEvent);
            EventDispatcher.Register<StopClockEvent>(this, HandleEvent);

            EventDispatcher.Register<StatsCaptureStatusChangedEvent>(this, HandleEvent);

            EventDispatcher.Register<PlayersForPenaltyShootoutChangedEvent>(this, HandleEvent);
            EventDispatcher.Register<PlayersForPenaltyShootoutChangeDeletedEvent>(this, HandleEvent);

            EventDispatcher.Register<PotentialInjuryTimeChangedEvent>(this, HandleEvent);
            EventDispatcher.Register<InjuryTimeAddedEvent>(this, HandleEvent);
        }

        private void HandleEvent(RulesUpdatedEvent @event)
        {
            // The translated rules replace the old ones entirely before the periods are rebuilt
            // from them.
            _rules = @event.Rules.Translate();

            // Each set-up period is replaced by the rules' version with the same Id. Only the
            // current period's State is restored afterwards; all other fields come from the new
            // rules.
            List<Period> updatedPeriods = _periods .Select(phasePeriod => _rules.GetPeriod(phasePeriod.Id)).ToList();
            var currentPeriodState = CurrentPeriod?.State;
            foreach (Period updatedPeriod in updatedPeriods)
            {
                int indexOfPeriodToUpdate = _periods.FindIndex(p => p.Id == updatedPeriod.Id);
                _periods[indexOfPeriodToUpdate] = updatedPeriod;
            }

            // With no current period there is no state to carry over, so the method stops after
            // the list is rebuilt.
            if (CurrentPeriod == null || currentPeriodState == null) return;
            // CurrentPeriod is pointed at the rebuilt object, so it stays the same instance as the
            // one held in _periods.
            CurrentPeriod = updatedPeriods.Find(p => p.Id == CurrentPeriod.Id);
            CurrentPeriod.State = currentPeriodState.Value;
        }

        #region PreStart

        /// <summary>
        /// Publishes setup of the rules' first period at its start time and length. The
        /// PhaseSetupEvent handler then creates CurrentPeriod, which the pre-match commands need.
        /// </summary>
        public void SetupInitialPhase(DateTime timeStampUtc)
        {
            Period firstPeriod = _rules.GetFirstPeriod();

            var eventTime = new GameTime(firstPeriod.Id.Translate(), firstPeriod.StartTime);
            var phaseSetupEvent = new PhaseSetupEvent
            {
                ActionId = GetNextGameActionId(),
                ActualTimeUtc = timeStampUtc,
                GameTime = eventTime,
                PhaseLength = firstPeriod.Length
            };
            
            PublishEvent(phaseSetupEvent);
        }

        public void KickOffGame(DateTime actualTimeUtc)
        {
            // Any pending delay or interruption is cleared first. Both cancel calls publish
            // nothing when there is nothing to cancel.
            CancelDelayAndInterruption(actualTimeUtc);

            // Kick-off is always stamped at zero time in the rules' first period, whatever the
            // current game time is.
            var zeroTime = new GameTime(_rules.GetFirstPeriod().Id.Translate(), TimeSpan.Zero);
            PublishEvent(new GameStartedEvent
            {
                GameActionId = GetNextGameActionId(),
                ActualTimeUtc = actualTimeUtc,
                GameTime = zeroTime
            });
        }

        private void HandleEvent(GameStartedEvent @event)
        {
            // The game enters PeriodInProgress, and CurrentPeriod must already exist because its
            // State is written directly.
            SetState(GameState.PeriodInProgress);
            SetCurrentPhaseStartState(PhaseStartState.InProgress);
            CurrentPeriod.State = PhaseState.InProgress;
        }

        private void HandleEvent(GameStartEditedEvent @event)
        {
            RegularPhaseKickOffTeam = @event.TeamId;
        }

        /// <summary>
        /// Requires a game in progress whose current period has been confirmed. If the rules offer
        /// no further period, it throws instead of publishing.
        /// </summary>
        public void SetupNextPhase(DateTime timeStampUtc)
        {
            ValidateGameIsInProgress();
            if (CurrentPeriod.State != PhaseState.Confirmed)
                throw ErrorCodes.Game.PhaseHasNotBeenConfirmed.Exception(Resources.PhaseHasNotBeenConfirmed);

            Period nextPeriod = _rules.GetNextValidPeriod(CurrentPeriod);
            if (nextPeriod == null) throw ErrorCodes.Game.NoAvailablePeriodsLeft.Exception();

            var phaseSetupEvent = new PhaseSetupEvent
            {
                ActionId = GetNextGameActionId(),
                ActualTimeUtc = timeStampUtc,
                GameTime = new GameTime(nextPeriod.Id.Translate(), nextPeriod.StartTime),
                PhaseLength = nextPeriod.Length
            };
            PublishEvent(phaseSetupEvent);

            // The switch happens at the first period of the second half of an even number of
            // halves. For example, with 2 halves: 2 % 2 == 0 and 2/2 + 1 = 2, so period 2
            // switches; with 4 halves it is period 3; with an odd count it never switches. Only
            // the period number is compared, not its type.
            bool isTimeToSwitchDirections = _rules.NumberOfHalves %2 == 0 && nextPeriod.Id.Number == _rules.NumberOfHalves / 2 + 1;
            if (isTimeToSwitchDirections)
            {
                SwitchAttachDirectionsAutomatically();
            }
        }

        /// <summary>
        /// Publishes both teams' flipped directions. Its handler changes pre-match state only while
        /// IsPreGame holds.
        /// </summary>
        public void SwitchAttachDirectionsAutomatically()
        {
            TeamsValue<AttackDirection> swithedDirection = _currentAttackDirections.SwitchDirections();

            PublishEvent(new TeamsAttackDirectionUpdatedEvent
            {
                TeamOneAttackDirection = swithedDirection.TeamOneValue,
                TeamTwoAttackDirection = swithedDirection.TeamTwoValue
            });
        }

        /// <summary>
        /// Allowed when a period is in progress, or when the first period's flow is awaiting
        /// kick-off. The current period must still be Pending, as left by its setup event.
        /// </summary>
        public void StartCurrentPhase(DateTime timeStampUtc)
        {
            ValidateGameIsInProgressOrReadyToKickOff();
            CancelDelayAndInterruption(timeStampUtc);

            if (CurrentPeriod.State != PhaseState.Pending) throw ErrorCodes.Game.PhaseHasNotBeenSetup.Exception();
            
            var gameTime = new GameTime(CurrentPeriod.Id.Translate(), CurrentPeriod.StartTime);
            var phaseStartedEvent = new PhaseStartedEvent
                                    {
                                        ActualTimeUtc = timeStampUtc,
                                        GameTime = gameTime,
                                        ActionId = GetNextGameActionId()
                                    };
            PublishEvent(phaseStartedEvent);
            // The clock is not started for the penalty shootout phase. For every other phase it
            // starts at the period's start time.
            if (CurrentPeriod.Id != Phase.PenaltyShootout) StartClock(timeStampUtc, gameTime.Time);
        }

        /// <summary>
        /// The clock is stopped at phaseEndTime before PhaseEndedEvent is published, so both events
        /// carry the same game time.
        /// </summary>
        public void EndCurrentPhase(DateTime timeStampUtc, TimeSpan phaseEndTime)
        {
            ValidateCurrentPhaseIsInProgress();
            CancelDelayAndInterruption(timeStampUtc);
            StopClock(timeStampUtc, phaseEndTime);
            var phaseEndedGameTime = CurrentPeriod.Id.Translate(phaseEndTime);
            PublishPhaseEnded(phaseEndedGameTime, timeStampUtc);
        }

        /// <summary>
        /// Only a period in the Ended state can be confirmed. Confirmation is what SetupNextPhase
        /// and FinishGame require.
        /// </summary>
        public void ConfirmCurrentPhase(DateTime timeStampUtc, TimeSpan phaseEndConfirmedTime)
        {
            ValidateGameIsInProgress();
            if (CurrentPeriod.State != PhaseState.Ended)
                throw ErrorCodes.Game.PhaseHasNotEnded.Exception(Resources.PhaseHasNotEnded);

            PublishEvent(new PhaseConfirmedEvent
            {
                ActionId = GetNextGameActionId(),
                ActualTimeUtc = timeStampUtc,
                GameTime = new GameTime(CurrentPeriod.Id.Translate(), phaseEndConfirmedTime)
            });
        }

        /// <summary>
        /// ValidateGameCanBeFinished requires the game to be in progress and the current period to
        /// be confirmed.
        /// </summary>
        public void FinishGame(DateTime actualTimeUtc, TimeSpan gameTime)
        {
            ValidateGameCanBeFinished();

            PublishEvent(new GameFinishedEvent
            {
                ActionId = GetNextGameActionId(),
                ActualTimeUtc = actualTimeUtc,
                GameTime = new GameTime(CurrentPeriod.Id.Translate(), gameTime)
            });
        }

        private void HandleEvent(GameFinishedEvent @event)
        {
            // The finish time is resolved through the current rules into a Clocks.GameTime.
            GameFinishTime = @event.GetTime(_rules);
            SetState(GameState.PostGame);
        }

        private void HandleEvent(GameFinishEditedEvent @event)
        {
            GameFinishTime = new Clocks.GameTime(GameFinishTime.Period, @event.GameTime, GameFinishTime.ActualTimeUtc);
        }

        /// <summary>
        /// Publishes without validation. ValidateGameIsNotCompleted is the separate check that
        /// rejects work after PostFinal.
        /// </summary>
        public void FinalizeGame(DateTime actualTimeUtc)
        {
            PublishEvent(new GameFinalizedEvent { ActualTimeUtc = actualTimeUtc });
        }

        private void HandleEvent(GameFinalizedEvent @event)
        {
            SetState(GameState.PostFinal);
        }

        /// <summary>
        /// Converts a raw time into a game time within the current period through
        /// Period.GetActionTime. It throws if no period has been set up.
        /// </summary>
        public Clocks.GameTime GetCurrentPhaseGameTime(TimeSpan time, DateTime actualTimeUtc)
        {
            if (CurrentPeriod == null) throw ErrorCodes.Game.GameNotInProgress.Exception();

            return CurrentPeriod.GetActionTime(time, actualTimeUtc);
        }
        
        /// <summary>
        /// Resolves the current period's own start time through GetCurrentPhaseGameTime, using the
        /// given actual UTC time.
        /// </summary>
        public Clocks.GameTime GetCurrentPhaseStartTime(DateTime actualTimeUtc)
        {
            if (CurrentPeriod == null) throw ErrorCodes.Game.GameNotEnded.Exception();
            
            return GetCurrentPhaseGameTime(CurrentPeriod.StartTime, actualTimeUtc);
        }
        
        private void HandleEvent(PeriodEndDeletedEvent @event)
        {
            // Undoing a period end puts the period back in progress. The game state is left as it
            // is.
            CurrentPeriod.State = PhaseState.InProgress;
        }

        private void HandleEvent(PeriodStartDeletedEvent @event)
        {
            // Only undoing the start of regular period 1 returns the game to awaiting kick-off.
            // For later periods the game stays PeriodInProgress.
            if (CurrentPeriod.Id.Type == PhaseType.Regular && CurrentPeriod.Id.Number == 1)
            {
                SetState(GameState.FirstPeriodAwaitingKickOff);
            }

            // The phase flow steps back before the period is reset to Pending, which is the state
            // StartCurrentPhase requires.
            GetCurrentPhaseStateFlow().MoveBackFromStartedState();

            CurrentPeriod.State = PhaseState.Pending;
        }

        private void HandleEvent(GameFinishDeletedEvent @event)
        {
            // Puts the game back to PeriodInProgress. GameFinishTime is not cleared here.
            SetState(GameState.PeriodInProgress);
        }

        private void HandleEvent(SetupConfirmedEvent @event)
        {
            SetState(GameState.PreMatch);
        }

        public void DeclarePlayersOnPitch(DateTime actualTimeUtc)
        {
            // Stamped at the current period's start time, so a phase must already have been set
            // up.
            PublishEvent(new PlayersEnteredPitchEvent
            {
                ActualTimeUtc = actualTimeUtc,
                GameTime = new GameTime(CurrentPeriod.Id.Translate(), CurrentPeriod.StartTime)
            });
        }

        private void HandleEvent(PlayersEnteredPitchEvent @event)
        {
            // The game state changes only before kick-off, but the phase flow advances in any
            // state. For later phases only the flow moves.
            SetStateOnlyInPregame(GameState.PreMatchChooseKickOffTeam);
            SetCurrentPhaseStartState(PhaseStartState.PreMatchChooseKickOffTeam);
        }

        public void PrepareForKickOff(bool isPrepared, DateTime actualTimeUtc)
        {
            PublishEvent(new PreparedForKickOffEvent
            {
                ActualTimeUtc = actualTimeUtc,
                GameTime = new GameTime(CurrentPeriod.Id.Translate(), CurrentPeriod.StartTime),
                IsPrepared = isPrepared
            });
        }

        private void HandleEvent(PreparedForKickOffEvent @event)
        {
            // IsPrepared true moves to awaiting kick-off. False steps back to the prepare stage
            // and also rewinds the phase flow through UnprepareForKickOff.
            SetStateOnlyInPregame(@event.IsPrepared
                ? GameState.FirstPeriodAwaitingKickOff
                : GameState.PreMatchPrepareForKickOff);
            if (@event.IsPrepared)
            {
                SetCurrentPhaseStartState(PhaseStartState.FirstPeriodAwaitingKickOff);
            }
            else
            {
                GetCurrentPhaseStateFlow().UnprepareForKickOff();
            }
        }

        public void ChooseTeamForKickOff(DateTime actualTime, TeamId teamToKickOff)
        {
            // Rejects the default TeamId value before anything is published.
            Guard.ArgumentNotDefault(teamToKickOff, nameof(teamToKickOff));

            PublishEvent(new KickOffTeamChosenEvent
                         {
                                 GameTime = new GameTime(CurrentPeriod.Id.Translate(), CurrentPeriod.StartTime),
                                 ActualTimeUtc = actualTime,
                                 KickOffTeam = teamToKickOff,
                         });
        }

        /// <summary>
        /// The event's phase decides whether the regular or the extra-time kick-off team is set.
        /// </summary>
        private void HandleEvent(KickOffTeamChosenEvent @event)
        {
            SetKickOffTeam(@event.GameTime, @event.KickOffTeam);
            SetStateOnlyInPregame(GameState.PreMatchChooseDirection);
            SetCurrentPhaseStartState(PhaseStartState.PreMatchChooseDirection);
        }

        private void SetKickOffTeam(GameTime gameTime, TeamId teamId)
        {
            // A missing game time counts as a regular phase, so the regular kick-off team is set.
            if (gameTime == null || gameTime.Phase.Type == PhaseType.Regular)
                RegularPhaseKickOffTeam = teamId;
            else ExtraTimePhaseKickOffTeam = teamId;
        }

        /// <summary>
        /// The chosen direction belongs to the kick-off team for the current period type. Team
        /// one's direction is derived from it, and team two always gets the opposite.
        /// </summary>
        public void ChooseKickOffTeamAttackDirection(AttackDirection attackDirection, DateTime actualTimeUtc)
        {
            if (attackDirection == AttackDirection.Undefined)
            {
                throw ErrorCodes.Game.TeamAttackDirectionUnknown.Exception(Resources.TeamAttackDirectionUnknown);
            }

            TeamId teamForKickOff = CurrentPeriod.Id.Type == PhaseType.ExtraTime ? ExtraTimePhaseKickOffTeam : RegularPhaseKickOffTeam;
            // If team two kicks off choosing direction D, team one gets D.Opposite() and team two
            // gets D.
            var teamOneAttackDirection = teamForKickOff == TeamId.TeamOne ? attackDirection : attackDirection.Opposite();

            PublishEvent(new KickOffAttackDirectionsChosenEvent
                         {
                             ActualTimeUtc = actualTimeUtc, 
                             GameTime = new GameTime(CurrentPeriod.Id.Translate(), CurrentPeriod.StartTime),
                             TeamOneAttackDirection = teamOneAttackDirection, 
                             TeamTwoAttackDirection = teamOneAttackDirection.Opposite()
                         });
        }

        private void HandleEvent(KickOffAttackDirectionsChosenEvent @event)
        {
            // Stores both directions. The pre-match game state and the phase flow then move to the
            // prepare-for-kick-off step.
            _currentAttackDirections = TeamsValue.Of(@event.TeamOneAttackDirection, @event.TeamTwoAttackDirection);
            SetStateOnlyInPregame(GameState.PreMatchPrepareForKickOff);
            SetCurrentPhaseStartState(PhaseStartState.PreMatchPrepareForKickOff);
        }

        /// <summary>
        /// Same flip as the automatic switch, but the event also records the acting time and the
        /// current phase.
        /// </summary>
        public void SwitchAttackDirectionManually(DateTime actualTimeUtc)
        {
            TeamsValue<AttackDirection> swithedDirection = _currentAttackDirections.SwitchDirections();

            PublishEvent(new TeamsAttackDirectionManuallyUpdatedEvent
            {
                ActualTimeUtc = actualTimeUtc,
                TeamOneAttackDirection = swithedDirection.TeamOneValue,
                TeamTwoAttackDirection = swithedDirection.TeamTwoValue,
                Phase = CurrentPeriod.Id.Translate()
            });
        }
        private void HandleEvent(TeamsAttackDirectionUpdatedEvent @event)
        {
            // Once play has started, only the directions change. Both pre-match setters skip their
            // update outside pre-game.
            _currentAttackDirections = TeamsValue.Of(@event.TeamOneAttackDirection, @event.TeamTwoAttackDirection);
            SetStateOnlyInPregame(GameState.PreMatchPrepareForKickOff);
            SetStateOnlyInPregame(PhaseStartState.PreMatchPrepareForKickOff);
        }

        /// <summary>
        /// The abandonment time is resolved before any state changes. A running period is ended, an
        /// ended period is confirmed, and then GameAbandonedEvent is published.
        /// </summary>
        public void AbandonGame(TimeSpan gameTime, DateTime actualTimeUtc, string reason, GameAbandonType type)
        {
            GameTime abandonedGameTime = GetCurrentPhaseGameTime(gameTime, actualTimeUtc).Translate();
            if (CurrentPeriod.State == PhaseState.InProgress)
            {
                EndCurrentPhase(actualTimeUtc, gameTime);
            }

            // Sees Ended only if the PhaseEndedEvent handler has already applied the end when
            // EndCurrentPhase returns. A period that was already Ended is confirmed directly.
            if (CurrentPeriod.State == PhaseState.Ended)
            {
                PublishPhaseConfirmed(abandonedGameTime, actualTimeUtc);
            }

            PublishEvent(new GameAbandonedEvent
            {
                GameActionId = GetNextGameActionId(),
                GameTime = abandonedGameTime,
                ActualTimeUtc = actualTimeUtc,
                Reason = reason ?? string.Empty,
                Type = type
            });
        }

        /// <summary>
        /// Shared by EndCurrentPhase. It takes a new action id, which the PhaseEndedEvent handler
        /// records as the period's EndTimeActionId.
        /// </summary>
        private void PublishPhaseEnded(GameTime gameTime, DateTime actualTimeUtc)
        {
            var phaseEndedEvent = new PhaseEndedEvent
            {
                ActionId = GetNextGameActionId(),
                ActualTimeUtc = actualTimeUtc,
                GameTime = gameTime,
            };

            PublishEvent(phaseEndedEvent);
        }

        /// <summary>
        /// Used by AbandonGame to confirm at the abandonment time. ConfirmCurrentPhase builds its
        /// own event instead.
        /// </summary>
        private void PublishPhaseConfirmed(GameTime gameTime, DateTime actualTimeUtc)
        {
            var phaseConfirmedEvent = new PhaseConfirmedEvent
            {
                ActionId = GetNextGameActionId(),
                ActualTimeUtc = actualTimeUtc,
                GameTime = gameTime,
            };

            PublishEvent(phaseConfirmedEvent);
        }

        private void HandleEvent(GameAbandonedEvent @event)
        {
            SetState(GameState.GameAbandoned);
        }

        private void HandleEvent(PhaseSetupEvent @event)
        {
            // Each setup creates a fresh Period and appends it. If the same phase is set up again,
            // the flow stored for it is replaced by a new one.
            Phase phase = @event.GameTime.Phase.Translate();

            CurrentPeriod = new Period(phase, @event.GameTime.Time, @event.PhaseLength);
            _periods.Add(CurrentPeriod);

            var phaseStateFlow = PhaseStateFlow.CreateForPhase(phase);
            // A new flow is moved to Pending right away, so start-state steps can advance from it.
            phaseStateFlow.AdvanceTo(PhaseStartState.Pending);
            _phaseStartFlows[phase] = phaseStateFlow;
        }

        private void HandleEvent(PhaseSetupDeletedEvent @event)
        {
            // The entry is set to null rather than removed. GetPhaseStateFlowOrNew treats both
            // cases the same and builds a fresh flow.
            _phaseStartFlows[CurrentPeriod.Id] = null;
            _periods.Remove(CurrentPeriod);
            // With no periods left, CurrentPeriod becomes null.
            CurrentPeriod = _periods.LastOrDefault();
        }

        public TeamId GetTeamKickingOffOnCurrentPhaseStart() => GetTeamKickingOffOnPhaseStart(CurrentPeriod);

        private TeamId GetTeamKickingOffOnPhaseStart(Period period)
        {
            // Nobody kicks off a shootout.
            if (period.Id.Type == PhaseType.Shootout) return TeamId.None;

            // Uses the same halfway rule as SetupNextPhase. With 2 halves and regular kick-off
            // team one, period 1 returns team one and period 2 returns team two.
            bool teamKickingOffShouldBeSwitched =
                    _rules.NumberOfHalves % 2 == 0 && period.Id.Number == (_rules.NumberOfHalves / 2) + 1;
            TeamId teamKickingOff = period.Id.Type == PhaseType.ExtraTime ? ExtraTimePhaseKickOffTeam : RegularPhaseKickOffTeam;

            return teamKickingOffShouldBeSwitched ? teamKickingOff.Opponent() : teamKickingOff;
        }

        private void HandleEvent(PhaseStartedEvent @event)
        {
            SetState(GameState.PeriodInProgress);
            SetCurrentPhaseStartState(PhaseStartState.InProgress);
            // If no phase was set up, the rules' first period is used and recorded as current.
            if (CurrentPeriod == null)
            {
                CurrentPeriod = _rules.GetFirstPeriod();
                _periods.Add(CurrentPeriod);
            }

            CurrentPeriod.State = PhaseState.InProgress;

            // The clock flag is overwritten only when the event carries a value; otherwise the
            // previous flag is kept.
            if (@event.IsClockRunning.HasValue)
            {
                _isClockRunning = @event.IsClockRunning.Value;
            }
        }

        private void HandleEvent(PhaseKickOffEditedEvent @event)
        {
            SetKickOffTeam(@event.GameTime, @event.KickOffTeam);
        }

        private void HandleEvent(PhaseEndedEvent @event)
        {
            CurrentPeriod.State = PhaseState.Ended;
            // Records the end time, the action id and the actual UTC time. The action id is later
            // matched against PhaseEndEditedEvent.
            CurrentPeriod.EndedTime = @event.GameTime.Time;
            CurrentPeriod.EndTimeActionId = @event.ActionId;
            CurrentPeriod.EndedActualTimeUtc = @event.ActualTimeUtc;
        }

        private void HandleEvent(PhaseEndEditedEvent @event)
        {
            int? endOfPeriodActionId = CurrentPeriod.EndTimeActionId;
            int receivedActionId = @event.GameActionId;
            // An edit applies only when its action id matches the action that ended the current
            // period. Any other id is ignored.
            if (endOfPeriodActionId == receivedActionId) CurrentPeriod.EndedTime = @event.GameTime;
        }

        private void HandleEvent(PhaseConfirmedEvent @event)
        {
            // Confirmation only changes the period state. The game state stays PeriodInProgress
            // until FinishGame or AbandonGame.
            CurrentPeriod.State = PhaseState.Confirmed;
        }

        #endregion

        #region In Play

        public void SetClock(DateTime timeStampUtc, TimeSpan gameTime, TimeSpan newGameTime)
        {
            PublishEvent(new ClockSetEvent { ActualTimeUtc = timeStampUtc, GameTime = gameTime, NewGameTime = newGameTime });
        }

        public void StartClock(DateTime actualTimeUtc, TimeSpan gameTime)
        {
            // Does nothing while the clock is already running, so callers such as
            // StartCurrentPhase need no check of their own.
            if (_isClockRunning) return;

            PublishEvent(new StartClockEvent { ActualTimeUtc = actualTimeUtc, GameTime = new GameTime(CurrentPeriod.Id.Translate(), gameTime) });
        }

        private void HandleEvent(StartClockEvent @event)
        {
            _isClockRunning = true;
        }

        public void StopClock(DateTime actualTimeUtc, TimeSpan gameTime)
        {
            // Does nothing while the clock is stopped, so EndCurrentPhase can call it
            // unconditionally.
            if (!_isClockRunning) return;

            PublishEvent(new StopClockEvent { ActualTimeUtc = actualTimeUtc, GameTime = new GameTime(CurrentPeriod.Id.Translate(), gameTime) });
        }

        private void HandleEvent(StopClockEvent @event)
        {
            _isClockRunning = false;
        }

        /// <summary>
        /// Publishes without any state check. ValidateDelayCancel covers only cancellation.
        /// </summary>
        public void DelayGame(GameDelayReason reason, TimeSpan delay)
        {
            PublishEvent(new GameDelayedEvent { Reason = reason, Delay = delay });
        }

        public void InterruptGame(GameInterruptReason reason, TimeSpan delay, TimeSpan gameTime)
        {
            // The current UTC time is used only to resolve the phase of the given game time; it is
            // not stored in the event.
            DateTime utcNow = DateTime.UtcNow;
            Phase phase = GetCurrentPhaseGameTime(gameTime, utcNow).Period.Id;
            PublishEvent(new GameInterruptedEvent { Reason = reason, Delay = delay, GameTime = new GameTime(phase.Translate(), gameTime) });
        }

        private void HandleEvent(GameInterruptedEvent @event)
        {
            _gameDelayState.InterruptGame(@event.Delay);
        }

        public void CancelGameInterruption(DateTime updateTimeUtc)
        {
            // Does nothing when no interruption is active, so CancelDelayAndInterruption can be
            // called before any action.
            if (!_gameDelayState.IsInterrupted) return;

            PublishEvent(new GameInterruptionCanceledEvent { UpdateTimeUtc = updateTimeUtc });
        }

        public void ValidateInterruptionCancel()
        {
            // An interruption belongs to play. Pre-game is rejected with the delay-cancel error,
            // and any other non-playing state fails ValidateGameIsInProgress.
            if (IsPreGame())
            {
                throw ErrorCodes.Game.CannotCancelGameDelayInCurrentState.Exception(Resources
                    .GameState_CancelGameDelay_Cannot_cancel_game_delay_in_current_state);
            }

            ValidateGameIsInProgress();
        }

        private void HandleEvent(GameInterruptionCanceledEvent @event)
        {
            _gameDelayState.ClearDelays();
        }

        private void HandleEvent(GameDelayedEvent @event)
        {
            _gameDelayState.DelayGame(@event.Delay);
        }

        public void CancelGameDelay(DateTime updateDateTimeUtc)
        {
            // Does nothing when no delay is active.
            if (!_gameDelayState.IsDelayed) return;

            PublishEvent(new GameDelayCanceledEvent { ActualTimeUtc = updateDateTimeUtc });
        }

        public void ValidateDelayCancel()
        {
            // A delay can be cancelled only before kick-off, which is the reverse of the
            // interruption rule.
            if (!IsPreGame())
            {
                throw ErrorCodes.Game.CannotCancelGameDelayInCurrentState.Exception(Resources
                    .GameState_CancelGameDelay_Cannot_cancel_game_delay_in_current_state);
            }
        }

        private void HandleEvent(GameDelayCanceledEvent @event)
        {
            _gameDelayState.ClearDelays();
        }

        /// <summary>
        /// Clears both kinds of hold. Each one publishes only if its own flag is set.
        /// </summary>
        public void CancelDelayAndInterruption(DateTime updateTimeUtc)
        {
            CancelGameDelay(updateTimeUtc);
            CancelGameInterruption(updateTimeUtc);
        }

        /// <summary>
        /// The flag is set on any change and cleared only when a change is deleted; it does not
        /// count players.
        /// </summary>
        private void HandleEvent(PlayersForPenaltyShootoutChangedEvent @event)
        {
            IsPenaltyShootoutPlayersConfirmed = true;
        }

        private void HandleEvent(PlayersForPenaltyShootoutChangeDeletedEvent @event)
        {
            IsPenaltyShootoutPlayersConfirmed = false;
        }

        private void ValidateCurrentPhaseIsInProgress()
        {
            // Both the game stage and the period must be in progress. This rejects ending a period
            // that is Pending, Ended or Confirmed.
            if (CurrentGameState != GameState.PeriodInProgress) throw ErrorCodes.Game.GameNotInProgress.Exception();
            if (CurrentPeriod.State != PhaseState.InProgress) throw ErrorCodes.Game.PhaseIsNotInProgress.Exception();
        }

        public void ValidateGameIsNotCompleted()
        {
            if (CurrentGameState == GameState.PostFinal) throw ErrorCodes.Game.GameIsCompleted.Exception(Resources.GameIsCompleted);
        }

        private void ValidateGameCanBeFinished()
        {
            if (CurrentGameState != GameState.PeriodInProgress)
                throw ErrorCodes.Game.CannotFinishGameWhichIsNotInProgress.Exception(Resources
                    .GameState_FinishGame_Cannot_finish_game_which_is_not_in_progress);

            if (CurrentPeriod.State != PhaseState.Confirmed)
                throw ErrorCodes.Game.CurrentPhaseMustBeConfirmedBeforeFinishingGame.Exception(Resources
                    .GameState_FinishGame_Current_phase_must_be_confirmed_before_finishing_game);
        }

        private void ValidateGameIsInProgress()
        {
            if (!IsGameInProgress())
                throw ErrorCodes.Game.GameNotInProgress.Exception(Resources.GameNotInProgress);
        }
        
        public bool IsGameInProgress()
        {
            return CurrentGameState == GameState.PeriodInProgress;
        }

        /// <summary>
        /// Every state before the first kick-off, setup included, counts as pre-game.
        /// </summary>
        public bool IsPreGame()
        {
            // Depends on GameState's declared order: every value below PeriodInProgress is
            // pre-game, and every value above it, such as PostGame, is not.
            return CurrentGameState < GameState.PeriodInProgress;
        }

        private void ValidateGameIsInProgressOrReadyToKickOff()
        {
            // This exception lets the first period start from the awaiting kick-off step before
            // the game state becomes PeriodInProgress.
            if (CurrentGameState != GameState.PeriodInProgress && GetCurrentPhaseStateFlow().State != PhaseStartState.FirstPeriodAwaitingKickOff)
                throw ErrorCodes.Game.GameNotInProgress.Exception(Resources.GameNotInProgress);
        }

        private void SetStateOnlyInPregame(GameState newGameState)
        {
            // The pre-match setters change nothing once the game has begun, so direction switches
            // at half time don't rewind the game state.
            if (IsPreGame()) SetState(newGameState);
        }

        private void SetStateOnlyInPregame(PhaseStartState newState)
        {
            if (IsPreGame()) SetCurrentPhaseStartState(newState);
        }

        private void SetState(GameState newGameState)
        {
            CurrentGameState = newGameState;
        }
        
        private void SetCurrentPhaseStartState(PhaseStartState newState)
        {
            // Advances whichever flow GetCurrentPhaseStateFlow returns; with no current period
            // that is a NullPhaseStateFlow.
            GetCurrentPhaseStateFlow().AdvanceTo(newState);
        }

        #endregion

        #region Stats Capture Status

        public void ChangeStatsCaptureStatus(DateTime actualTimeUtc, TimeSpan gameTime, StatsTypes statsWithCaptureStateChanged)
        {
            // StatsTypes.None would leave the flags unchanged, so no event is published.
            if (statsWithCaptureStateChanged == StatsTypes.None) return;
            
            Clocks.GameTime eventGameTime = GetCurrentPhaseGameTime(gameTime, actualTimeUtc);
            PublishEvent(new StatsCaptureStatusChangedEvent
                         {
                                 ActualTimeUtc = actualTimeUtc,
                                 GameTime = eventGameTime.Translate(),
                                 UnreliableStats = _statsCaptureStatus.UnreliableStats ^ statsWithCaptureStateChanged
                         });
        }

        private void HandleEvent(StatsCaptureStatusChangedEvent @event)
        {
            // Rebuilt from the event values, replacing the previous status completely.
            _statsCaptureStatus = new StatsCaptureStatus(@event.ActualTimeUtc, @event.GameTime, @event.UnreliableStats);
        }

        #endregion

        #region Potential injury time

        public void ChangePotentialInjuryTime(TimeSpan injuryTime, TimeSpan gameTime, DateTime actualTimeUtc)
        {
            // Resolving the time first means this throws if no period is set up. The event is
            // skipped when the injury time, period and time all match the stored ones.
            Clocks.GameTime potentialInjuryTimeStartTime = GetCurrentPhaseGameTime(gameTime, actualTimeUtc);
            if (_potentialInjuryTime.InjuryTime == injuryTime &&
                _potentialInjuryTime.GameTime?.Period == potentialInjuryTimeStartTime.Period &&
                _potentialInjuryTime.GameTime?.Time == potentialInjuryTimeStartTime.Time) return;

            PublishEvent(new PotentialInjuryTimeChangedEvent
                         {
                             InjuryTime = injuryTime,
                             GameTime = potentialInjuryTimeStartTime.Translate(),
                             ActualTimeUtc = potentialInjuryTimeStartTime.ActualTimeUtc
                         });
        }

        private void HandleEvent(PotentialInjuryTimeChangedEvent @event)
        {
            // The stored game time is rebuilt against the current rules using the event's
            // UtcEventTime. ActualTimeUtc is kept separately.
            Clocks.GameTime gameTime =
                    GetGameTime(@event.GameTime.Phase.Translate(), @event.GameTime.Time, @event.UtcEventTime);
            _potentialInjuryTime = new PotentialInjuryTime(@event.InjuryTime, gameTime, @event.ActualTimeUtc);
        }
        
        private void HandleEvent(InjuryTimeAddedEvent @event)
        {
            // Adding injury time clears the announced potential injury time back to an empty
            // value.
            _potentialInjuryTime = new PotentialInjuryTime();
        }

        #endregion

        public PhaseStateFlow GetCurrentPhaseStateFlow()
        {
            // Returns a NullPhaseStateFlow when no period is current, so callers never get null.
            return CurrentPeriod?.Id == null ? new NullPhaseStateFlow() : GetPhaseStateFlowOrNew(CurrentPeriod.Id);
        }

        private PhaseStateFlow GetPhaseStateFlowOrNew(Phase phase)
        {
            _phaseStartFlows.TryGetValue(phase, out PhaseStateFlow phaseStartFlow);
            // A flow created here is returned without being stored in _phaseStartFlows.
            return phaseStartFlow ?? PhaseStateFlow.CreateForPhase(phase);
        }

        private Clocks.GameTime GetGameTime(Phase phase, TimeSpan time, DateTime actualTimeUtc)
        {
            // The period is taken from the current rules by phase. It works only after a
            // RulesUpdatedEvent has set _rules.
            return new Clocks.GameTime(_rules.GetPeriod(phase), time, actualTimeUtc);
        }
    }
}
