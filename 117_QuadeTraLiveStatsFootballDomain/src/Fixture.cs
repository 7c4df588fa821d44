/*
 * Represents one football match as a single aggregate that routes every command for setup, phase
 * flow, clock, ball, risks and logged game actions to five inner aggregates. All five are built
 * around one shared id provider and the base event dispatcher. Live capture methods first turn a
 * raw clock reading plus a wall-clock UTC stamp into a phase-bound game time through the game
 * state, often call CancelDelayAndInterruption, then record the action in the action log and, for
 * some actions, move or reassign the ball. Edit and Insert methods pass caller-supplied times
 * straight to the action log, except the penalty shootout and VAR inserts, which build or convert
 * the time here. Composite operations such as kicking off, ending phases and deleting period
 * transitions call several aggregates in a fixed order.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Actions;
using QuadeTra.LiveStats.Football.Domain.Actions.Corners;
using QuadeTra.LiveStats.Football.Domain.Actions.Cards;
using QuadeTra.LiveStats.Football.Domain.Actions.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.Actions.GoalKicks;
using QuadeTra.LiveStats.Football.Domain.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.Actions.KickOffs;
using QuadeTra.LiveStats.Football.Domain.Actions.Penalties;
using QuadeTra.LiveStats.Football.Domain.Actions.Shots;
using QuadeTra.LiveStats.Football.Domain.Actions.Injuries;
using QuadeTra.LiveStats.Football.Domain.BallHandling;
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Cards;
using QuadeTra.LiveStats.Football.Domain.Events.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.Events.Goals;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Domain.Events.Risks;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Domain.Events.VideoReviews;
using QuadeTra.LiveStats.Football.Domain.Risk;
using QuadeTra.LiveStats.Football.Domain.Setup;
using QuadeTra.LiveStats.Football.Domain.State;
using QuadeTra.LiveStats.Football.Domain.State.PhaseStateFlows;
using QuadeTra.LiveStats.Football.Domain.State.Risks;
using QuadeTra.LiveStats.Football.Shared;
using Statistician = QuadeTra.LiveStats.Football.Domain.Setup.Statistician;
using Period = QuadeTra.LiveStats.Football.Domain.State.Period;
using GameTime = QuadeTra.LiveStats.Football.Domain.Clocks.GameTime;
using GameActionRelativePosition = QuadeTra.LiveStats.Football.Domain.Actions.GameActionRelativePosition;
using ActionRisk = QuadeTra.LiveStats.Football.Domain.State.Risks.ActionRisk;
using Phase = QuadeTra.LiveStats.Football.Domain.State.Phase;

namespace QuadeTra.LiveStats.Football.Domain
{
    /// <summary>
    /// Aggregate root keyed by the fixture id string. It holds no match state of its own beyond
    /// references to the inner aggregates, so every query and command here is answered or carried
    /// out by one or more of them.
    /// </summary>
    public sealed class Fixture : AggregateRoot<string>
    {
        /// <summary>
        /// Pre-match setup: teams, players, officials, rules and the confirmation flag. The action
        /// log is given this same instance at construction so it can use the setup too.
        /// </summary>
        readonly GameSetupAggregate _gameSetup;
        /// <summary>
        /// Ball location and team in possession. In this class it changes only as a side effect of
        /// game-state commands and certain actions, and it is never handed to another aggregate.
        /// </summary>
        readonly BallAggregate _ball;
        /// <summary>
        /// Current phase, clock, delays, interruptions and attack directions. Most live methods
        /// call it first to convert a raw time into a phase game time, and both the risk and
        /// action-log aggregates receive this instance at construction.
        /// </summary>
        readonly GameStateAggregate _gameState;
        /// <summary>
        /// Action and VAR risk flags. This class clears all action risks here whenever a phase
        /// ends, the game finishes or the game is finalized.
        /// </summary>
        readonly RiskAggregate _risk;
        /// <summary>
        /// Ordered log of game actions such as shots, goals, cards, set pieces, substitutions, VAR
        /// checks and phase transitions, supporting add, edit, insert, move and delete.
        /// </summary>
        readonly ActionLogAggregate _actionLog;

        /// <summary>
        /// These read-only members expose inner aggregate state to code in the same assembly
        /// without handing out the aggregates themselves. Each is evaluated on every access, so it
        /// always reflects the latest state.
        /// </summary>
        internal GameState State => _gameState.CurrentGameState;
        internal ActionLog ActionLog => _actionLog.ActionLog;

        internal Rules Rules => _gameSetup.Rules;

        internal Period CurrentPeriod => _gameState.CurrentPeriod;

        internal Team TeamOne => _gameSetup.TeamOne;

        internal Team TeamTwo => _gameSetup.TeamTwo;

        internal bool IsSetupConfirmed => _gameSetup.IsConfirmed;

        /// <summary>
        /// Unlike IsSetupConfirmed, which reads the stored confirmation flag, this runs the setup
        /// validation on every read.
        /// </summary>
        internal bool IsSetupCompleted => _gameSetup.IsGameSetupValid();

        internal bool IsPreGame => _gameState.IsPreGame();

        /// <summary>
        /// A method rather than a property, but like the properties around it, it only reads from
        /// the game state.
        /// </summary>
        internal PhaseStateFlow GetCurrentPhaseStartFlow() => _gameState.GetCurrentPhaseStateFlow();

        internal bool IsGameInProgress => _gameState.IsGameInProgress();

        internal bool IsGameInterrupted => _gameState.IsGameInterrupted;

        internal bool IsPenaltyShootoutPlayersConfirmed => _gameState.IsPenaltyShootoutPlayersConfirmed;

        /// <summary>
        /// Passes the same id as both arguments of the base constructor. Each inner aggregate gets
        /// a lambda that reads Id when called, one shared SequencedIdProvider, and the base
        /// EventDispatcher, so all of them raise events through the same dispatcher. Construction
        /// order matters: _gameState must exist before _risk and _actionLog, and _gameSetup before
        /// _actionLog, because those instances are passed into them.
        /// </summary>
        public Fixture(string id) : base(id, id) {
            // A single provider instance is shared by all five aggregates, so any ids they draw
            // come from the same provider rather than from separate ones.
            var idProvider = new SequencedIdProvider();

            _gameSetup = new GameSetupAggregate(() => Id, idProvider, EventDispatcher);

            _ball = new BallAggregate(() => Id, idProvider, EventDispatcher);
            _gameState = new GameStateAggregate(() => Id, idProvider, EventDispatcher);
            _risk = new RiskAggregate(() => Id, idProvider, EventDispatcher, _gameState);
            _actionLog =
                new ActionLogAggregate(() => Id, _gameSetup, idProvider, _gameState, EventDispatcher);
        }

        /// <summary>
        /// Team and member lookups go to setup. Sent-off, on-pitch and injury state is read from
        /// the action log instead, because those facts follow from the recorded actions.
        /// </summary>
        internal Team GetTeam(TeamId teamId) => _gameSetup.GetTeam(teamId);

        internal bool IsPlayerSentOff(Team team, int playerId) =>
            _actionLog.IsTeamMemberSentOff(team, playerId);

        /// <summary>
        /// teamMemberId is nullable and is passed to setup unchanged.
        /// </summary>
        internal bool IsTeamOfficial(TeamId teamId, int? teamMemberId) =>
            _gameSetup.IsTeamOfficial(teamId, teamMemberId);

        internal Injury FindLastPlayerInjury(TeamId teamId, int playerId) =>
            _actionLog.FindLastPlayerInjury(teamId, playerId);

        internal bool IsPlayerOnPitch(TeamId teamId, int playerId) =>
            _actionLog.IsPlayerOnPitch(teamId, playerId);

        /// <summary>
        /// Goes through the ActionLog value exposed by the property rather than through the
        /// aggregate wrapper that its neighbours call.
        /// </summary>
        internal bool IsActionBeforeGameStart(GameAction gameAction) =>
            ActionLog.IsActionBeforeGameStart(gameAction);

        internal bool IsActionOverturned(int reviewableActionId) => _actionLog.IsActionOverturned(reviewableActionId);

        /// <summary>
        /// Turns a relative insertion point plus a phase time into a GameTime. InsertVar uses this,
        /// so an inserted VAR check gets its time from where it sits in the log.
        /// </summary>
        internal GameTime GetInsertActionGameTime(GameActionRelativePosition position, TimeSpan phaseTime) =>
            _actionLog.GetInsertedActionGameTime(position, phaseTime);

        /// <summary>
        /// Live add: the raw game time and wall-clock stamp are converted to the current phase's
        /// GameTime before logging. EditInjuryTime and InsertInjuryTime below instead pass their
        /// raw TimeSpan values to the action log unchanged.
        /// </summary>
        public void AddInjuryTime(TimeSpan gameTime, DateTime actualTimeUtc, TimeSpan injuryTime) =>
            _actionLog.AddInjuryTime(_gameState.GetCurrentPhaseGameTime(gameTime, actualTimeUtc), injuryTime);

        public void EditInjuryTime(
            int gameActionId,
            TimeSpan injuryTime,
            TimeSpan phaseTime,
            DateTime timeStampUtc) =>
            _actionLog.EditInjuryTime(gameActionId, injuryTime, phaseTime, timeStampUtc);

        public void InsertInjuryTime(
            GameActionRelativePosition position,
            DateTime insertedAtUtc,
            TimeSpan gameTime,
            TimeSpan injuryTime) =>
            _actionLog.InsertInjuryTime(position, insertedAtUtc, gameTime, injuryTime);

        /// <summary>
        /// Reorders the given actions relative to gameActionIdToMoveAfter in the stated direction.
        /// Any checking of the ids and the resulting order is left to the action log.
        /// </summary>
        public void MoveGameActions(
            int[] gameActionsToMove,
            int gameActionIdToMoveAfter,
            RelativeOrder direction) =>
            _actionLog.MoveGameActions(gameActionsToMove, gameActionIdToMoveAfter, direction);

        internal void UpdateStatisticians(ReadOnlySet<Statistician> statisticians) =>
            _gameSetup.UpdateStatisticians(statisticians);

        /// <summary>
        /// Most setup updates take a validate flag that is passed on untouched, so the caller
        /// decides whether setup rules are checked for this change; UpdateStatisticians takes none.
        /// </summary>
        internal void UpdateOfficials(ReadOnlySet<Official> newOfficials, bool validateOfficials) =>
            _gameSetup.UpdateOfficials(newOfficials, validateOfficials);

        internal void UpdateRules(Rules newRules, bool validateRules) => _gameSetup.UpdateRules(newRules, validateRules);

        internal void UpdateTeamDetails(
            TeamDetails teamOneDetails, ReadOnlySet<Staff> teamOneStaff,
            TeamDetails teamTwoDetails, ReadOnlySet<Staff> teamTwoStaff,
            bool validate) =>
            _gameSetup.UpdateTeamDetails(teamOneDetails, teamOneStaff, teamTwoDetails, teamTwoStaff, validate);

        internal void UpdatePlayers(
            IReadOnlyCollection<Player> teamOnePlayers,
            IReadOnlyCollection<Player> teamTwoPlayers,
            bool validate) =>
            _gameSetup.UpdatePlayers(teamOnePlayers, teamTwoPlayers, validate);

        internal void UpdateGameDetails(GameDetails newGameDetails, bool validateGameDetails) =>
            _gameSetup.UpdateGameDetails(newGameDetails, validateGameDetails);

        internal void UpdateTeamFormations(
            TeamFormation teamOneFormation,
            TeamFormation teamTwoFormation,
            bool validate) =>
            _gameSetup.UpdateTeamFormations(teamOneFormation, teamTwoFormation, validate);

        /// <summary>
        /// Order matters here. The setup is confirmed first, then the game state creates the
        /// initial phase stamped with actualTimeUtc, and only then is the trading-features flag
        /// stored. If ConfirmGameSetup throws, no phase is set up and the flag is left unchanged.
        /// </summary>
        public void ConfirmGameSetup(DateTime actualTimeUtc, bool tradingFeaturesEnabled)
        {
            _gameSetup.ConfirmGameSetup();
            _gameState.SetupInitialPhase(actualTimeUtc);
            _gameSetup.ChangeTradingFeatures(tradingFeaturesEnabled);
        }

        /// <summary>
        /// Attendance is a setup change stamped with actualTimeUtc and, unlike the updates above,
        /// takes no validate flag.
        /// </summary>
        internal void UpdateAttendance(DateTime actualTimeUtc, int attendance) =>
            _gameSetup.UpdateAttendance(actualTimeUtc, attendance);

        /// <summary>
        /// Records the kick-off team in the game state, then gives that team possession at the
        /// current phase's start time. If the state call throws, possession is not changed.
        /// </summary>
        public void ChooseTeamForKickOff(DateTime actualTimeUtc, TeamId teamToKickOff)
        {
            _gameState.ChooseTeamForKickOff(actualTimeUtc, teamToKickOff);
            _ball.ChangeBallPossession(_gameState.GetCurrentPhaseStartTime(actualTimeUtc), teamToKickOff);
        }

        /// <summary>
        /// Kicks off in three steps. The game state records the kick-off, the clock starts at the
        /// current phase's start time, and the ball is placed in the middle for
        /// RegularPhaseKickOffTeam. The start time is read only after KickOffGame has run, so both
        /// the clock and the ball use the state as that call left it.
        /// </summary>
        public void KickOffGame(DateTime actualTimeUtc)
        {
            _gameState.KickOffGame(actualTimeUtc);

            var gameTime = _gameState.GetCurrentPhaseStartTime(actualTimeUtc);
            _gameState.StartClock(actualTimeUtc, gameTime.Time);

            _ball.KickOffBallFromMiddle(gameTime, _gameState.RegularPhaseKickOffTeam);
        }

        /// <summary>
        /// Kick-off edits go straight to the action log; this class does not move the ball for
        /// them.
        /// </summary>
        public void EditGameKickOff(int kickOffId, TeamId teamKickedOff, DateTime timeStampUtc) =>
            _actionLog.EditGameKickOff(kickOffId, teamKickedOff, timeStampUtc);

        /// <summary>
        /// Decides who restarts play from the scoring action, then logs a kick-off linked to goalId
        /// and places the ball in the middle for that team. Both steps use the same phase game
        /// time, computed once at the start.
        /// </summary>
        internal void KickOffGameAfterScoring(int goalId, TimeSpan gameTime, DateTime actualTimeUtc)
        {
            var phaseGameTime = _gameState.GetCurrentPhaseGameTime(gameTime, actualTimeUtc);
            var goal = ActionLog.GetGameAction(goalId);

            // For a Goal the kick-off team is the goal's own Team; for a Penalty it is the
            // Opponent of the penalty's Team. Any other action type throws
            // ArgumentOutOfRangeException before anything is logged or the ball moves.
            var teamId = goal switch
            {
                Goal g => g.Team.Id,
                Penalty p => p.Team.Opponent.Id,
                _ => throw new ArgumentOutOfRangeException(nameof(goalId),
                    Resources.Fixture_KickOffGameAfterScoring_Scoring_action_for_kick_off_is_not_supported_)
            };

            _actionLog.KickOffGameAfterScoring(goalId, phaseGameTime, teamId);
            _ball.KickOffBallFromMiddle(phaseGameTime, teamId);
        }

        public void EditKickOffAfterScoring(
            int kickOffId, int scoringActionId, TeamId teamKickedOff, TimeSpan gameTime, DateTime editedAtUtc) =>
            _actionLog.EditKickOffAfterScoring(kickOffId, scoringActionId, teamKickedOff, gameTime, editedAtUtc);

        /// <summary>
        /// Returns the new action's id. Unlike KickOffGameAfterScoring, the team is given by the
        /// caller rather than derived from the scoring action, and the ball is not moved.
        /// </summary>
        public int InsertKickOffAfterScoring(
            int scoringActionId,
            TeamId teamKickedOff,
            TimeSpan gameTime,
            DateTime insertedAtUtc,
            GameActionRelativePosition position)
            => _actionLog.InsertKickOffAfterScoring(
                scoringActionId,
                teamKickedOff,
                gameTime,
                insertedAtUtc,
                position);

        /// <summary>
        /// Only prepares the next phase in the game state. This class moves the ball later, in
        /// StartCurrentPhase.
        /// </summary>
        public void SetupNextPhase(DateTime timeStampUtc) => _gameState.SetupNextPhase(timeStampUtc);

        /// <summary>
        /// Starts the phase, then reads its start time and kicking-off team from the game state.
        /// Both reads come after StartCurrentPhase, so they see the state that call produced.
        /// </summary>
        public void StartCurrentPhase(DateTime timeStampUtc)
        {
            _gameState.StartCurrentPhase(timeStampUtc);
            ChangeBallLocationOnPhaseStart(
                _gameState.GetCurrentPhaseStartTime(timeStampUtc),
                _gameState.GetTeamKickingOffOnCurrentPhaseStart());
        }

        /// <summary>
        /// Phase kick-off edits change only the log, not the ball.
        /// </summary>
        public void EditPhaseKickOff(int phaseId, TeamId teamKickedOff, DateTime timeStampUtc) =>
            _actionLog.EditPhaseKickOff(phaseId, teamKickedOff, timeStampUtc);

        /// <summary>
        /// Places the ball in the middle for the kicking-off team at phase start. When the phase
        /// type is ExtraTime, it returns early and the ball is left as it was.
        /// </summary>
        void ChangeBallLocationOnPhaseStart(GameTime gameTime, TeamId teamId)
        {
            if (gameTime.Period.Id.Type == PhaseType.ExtraTime) {
                return;
            }

            _ball.KickOffBallFromMiddle(gameTime, teamId);
        }

        /// <summary>
        /// Ends a phase in a fixed order. All action risks are cleared at phaseEndTime, the ball is
        /// taken off the pitch with a null location and TeamId.None, and only then does the game
        /// state end the phase. The ball's game time is computed before EndCurrentPhase runs, so it
        /// belongs to the phase being ended.
        /// </summary>
        public void EndCurrentPhase(DateTime timeStampUtc, TimeSpan phaseEndTime)
        {
            _risk.ClearAllActionRisks(timeStampUtc, phaseEndTime);

            var gameTime = _gameState.GetCurrentPhaseGameTime(phaseEndTime, timeStampUtc);
            _ball.MoveBall(gameTime, null, TeamId.None);

            _gameState.EndCurrentPhase(timeStampUtc, phaseEndTime);
        }

        /// <summary>
        /// Edits to a phase end go straight to the action log. Unlike EndCurrentPhase, they neither
        /// clear risks nor move the ball.
        /// </summary>
        public void EditPhaseEndAndFinish(int id, DateTime timeStampUtc, TimeSpan phaseEndTime) =>
            _actionLog.EditPhaseEndAndFinish(id, timeStampUtc, phaseEndTime);

        public void EditPhaseEnd(int id, DateTime timeStampUtc, TimeSpan phaseEndTime) =>
            _actionLog.EditPhaseEnd(id, timeStampUtc, phaseEndTime);

        public void ConfirmCurrentPhase(DateTime timeStampUtc, TimeSpan phaseEndConfirmedTime) =>
            _gameState.ConfirmCurrentPhase(timeStampUtc, phaseEndConfirmedTime);

        /// <summary>
        /// When finishGameTime is null, the current period's EndTime is used. For example, if that
        /// EndTime were 90:00, a call without a time would clear risks at 90:00 and finish the game
        /// at 90:00. Risks are cleared before the game state records the finish.
        /// </summary>
        public void FinishGame(DateTime actualTimeUtc, TimeSpan? finishGameTime)
        {
            var gameTime = finishGameTime ?? _gameState.CurrentPeriod.EndTime;
            _risk.ClearAllActionRisks(actualTimeUtc, gameTime);

            _gameState.FinishGame(actualTimeUtc, gameTime);
        }

        /// <summary>
        /// Takes no time argument. It reads GameFinishTime from the game state, clears all action
        /// risks at that time, and then finalizes.
        /// </summary>
        public void FinalizeGame(DateTime actualTimeUtc)
        {
            var gameTime = _gameState.GameFinishTime.Time;
            _risk.ClearAllActionRisks(actualTimeUtc, gameTime);

            _gameState.FinalizeGame(actualTimeUtc);
        }

        /// <summary>
        /// An interruption takes a reason, a delay and a game time; no wall-clock stamp is passed.
        /// </summary>
        public void InterruptGame(GameInterruptReason reason, TimeSpan delay, TimeSpan gameTime) =>
            _gameState.InterruptGame(reason, delay, gameTime);

        /// <summary>
        /// Validation is a separate call made first, so if ValidateInterruptionCancel throws,
        /// nothing changes. AbandonGame and DeletePeriodTransition call CancelGameInterruption
        /// directly and skip this check.
        /// </summary>
        public void CancelGameInterruption(DateTime updateDateTimeUTc)
        {
            _gameState.ValidateInterruptionCancel();
            _gameState.CancelGameInterruption(updateDateTimeUTc);
        }

        /// <summary>
        /// Computes the phase game time first, then cancels any interruption without validation,
        /// clears the ball from the pitch, and records the abandonment. The ball move uses the
        /// converted phase time, while AbandonGame itself receives the raw gameTime.
        /// </summary>
        public void AbandonGame(
            TimeSpan gameTime,
            DateTime actualTimeUtc,
            string reason,
            GameAbandonType type)
        {
            var phaseGameTime = _gameState.GetCurrentPhaseGameTime(gameTime, actualTimeUtc);
            _gameState.CancelGameInterruption(actualTimeUtc);
            _ball.MoveBall(phaseGameTime, null, TeamId.None);
            _gameState.AbandonGame(gameTime, actualTimeUtc, reason, type);
        }

        /// <summary>
        /// A delay takes only a reason and a length, with no time stamp.
        /// </summary>
        public void DelayGame(GameDelayReason reason, TimeSpan delay) => _gameState.DelayGame(reason, delay);

        /// <summary>
        /// Same validate-then-cancel pattern as CancelGameInterruption: a throw from
        /// ValidateDelayCancel leaves the delay in place.
        /// </summary>
        public void CancelGameDelay(DateTime cancelDateTimeUtc)
        {
            _gameState.ValidateDelayCancel();
            _gameState.CancelGameDelay(cancelDateTimeUtc);
        }

        /// <summary>
        /// The manual switch goes through a different game-state method from the automatic switch
        /// that DeletePeriodTransition triggers.
        /// </summary>
        public void SwitchAttackDirection(DateTime actualTimeUtc) =>
            _gameState.SwitchAttackDirectionManually(actualTimeUtc);

        public void SetKickOffTeamAttackDirection(AttackDirection attackDirection, DateTime actualTimeUtc) =>
            _gameState.ChooseKickOffTeamAttackDirection(attackDirection, actualTimeUtc);

        public void DeclarePlayersOnPitch(DateTime actualTimeUtc) => _gameState.DeclarePlayersOnPitch(actualTimeUtc);

        public void PrepareForKickOff(bool isPrepared, DateTime actualTimeUtc) =>
            _gameState.PrepareForKickOff(isPrepared, actualTimeUtc);

        /// <summary>
        /// SetClock takes both the current reading and the new reading; StartClock and StopClock
        /// take the reading at which the clock starts or stops.
        /// </summary>
        public void SetClock(DateTime timeStampUtc, TimeSpan gameTime, TimeSpan newGameTime) =>
            _gameState.SetClock(timeStampUtc, gameTime, newGameTime);

        public void StartClock(DateTime actualTimeUtc, TimeSpan startGameTime) =>
            _gameState.StartClock(actualTimeUtc, startGameTime);

        public void StopClock(DateTime actualTimeUtc, TimeSpan stopGameTime) =>
            _gameState.StopClock(actualTimeUtc, stopGameTime);

        /// <summary>
        /// Clears ball and team at the phase game time derived from the raw reading. Unlike the
        /// ChangeBall methods below, it does not call CancelDelayAndInterruption.
        /// </summary>
        public void ClearBallLocationAndPossession(TimeSpan gameTime, DateTime actualTimeUtc) =>
            _ball.ClearBallAndTeam(_gameState.GetCurrentPhaseGameTime(gameTime, actualTimeUtc));

        /// <summary>
        /// Each manual ball change calls CancelDelayAndInterruption with actualTimeUtc first, then
        /// updates the ball. Here location and team are set together in a single MoveBall call.
        /// </summary>
        public void ChangeBallPossessionAndLocation(
            TimeSpan gameTime,
            DateTime actualTimeUtc,
            TeamId teamInPossession,
            Location location)
        {
            _gameState.CancelDelayAndInterruption(actualTimeUtc);
            _ball.MoveBall(_gameState.GetCurrentPhaseGameTime(gameTime, actualTimeUtc), location, teamInPossession);
        }

        /// <summary>
        /// The unknown-possession flag is derived from the team before anything changes. For
        /// example, TeamId.None gives possessionTeamUnknown true, while any real team gives false.
        /// </summary>
        public void ChangeBallPossession(TimeSpan gameTime, DateTime actualTimeUtc, TeamId teamInPossession)
        {
            var possessionTeamUnknown = teamInPossession == TeamId.None;
            _gameState.CancelDelayAndInterruption(actualTimeUtc);

            _ball.ChangeBallPossession(
                _gameState.GetCurrentPhaseGameTime(gameTime, actualTimeUtc),
                teamInPossession,
                possessionTeamUnknown);
        }

        /// <summary>
        /// Changes only the location; possession is passed to no call here.
        /// </summary>
        public void ChangeBallLocation(TimeSpan gameTime, DateTime actualTimeUtc, Location location)
        {
            _gameState.CancelDelayAndInterruption(actualTimeUtc);
            _ball.ChangeBallLocation(_gameState.GetCurrentPhaseGameTime(gameTime, actualTimeUtc), location);
        }

        /// <summary>
        /// The time is converted before CancelDelayAndInterruption runs, and then the shot is
        /// logged. Shots never move the ball in this class.
        /// </summary>
        internal void AddShot(TimeSpan gameTime, DateTime actualTimeUtc, TeamId teamId)
        {
            var phaseGameTime = _gameState.GetCurrentPhaseGameTime(gameTime, actualTimeUtc);
            _gameState.CancelDelayAndInterruption(actualTimeUtc);
            _actionLog.AddShot(phaseGameTime, teamId);
        }

        /// <summary>
        /// Logs a shot linked to an earlier action through causedByActionId. This path does not
        /// call CancelDelayAndInterruption.
        /// </summary>
        internal void AddShotFromAction(
            TimeSpan gameTime, DateTime actualTimeUtc, TeamId teamId, int causedByActionId)
        {
            var phaseGameTime = _gameState.GetCurrentPhaseGameTime(gameTime, actualTimeUtc);
            _actionLog.AddShotFromAction(phaseGameTime, teamId, causedByActionId);
        }

        /// <summary>
        /// Shot detail setters write to an existing shot by id. Any check that the id exists or is
        /// a shot is left to the action log.
        /// </summary>
        internal void AllocateShotToPlayer(int shotId, int playerId) =>
            _actionLog.AllocateShotToPlayer(shotId, playerId);

        internal void AssignShotOutcome(int shotId, ShotOutcome shotOutcome) =>
            _actionLog.AssignShotOutcome(shotId, shotOutcome);

        internal void AssignShotOutcomeZone(int shotId, ShotOutcomeZone zone, Location locationWithinZone) =>
            _actionLog.AssignShotOutcomeZone(shotId, zone, locationWithinZone);

        internal void AssignShotPitchLocation(int shotId, Location location) =>
            _actionLog.AssignShotPitchLocation(shotId, location);

        internal void AssignSaveOnShot(int shotId, bool shotWasSaved, bool isTeamSave) =>
            _actionLog.AssignSaveOnShot(shotId, shotWasSaved, isTeamSave);

        /// <summary>
        /// Edit and insert take every shot field at once, with nullable zone and save values, and
        /// pass the raw game time to the action log. InsertShot returns the new action's id.
        /// </summary>
        internal void EditShot(
            int shotId,
            DateTime editedAtUtc,
            TimeSpan gameTime,
            TeamId teamId,
            int playerId,
            ShotOutcome outcome,
            ShotOutcomeZone? shotOutcomeZone,
            Location locationWithinSection,
            Location pitchLocation,
            bool? wasSaved,
            bool isTeamSave) =>
            _actionLog.EditShot(
                shotId,
                editedAtUtc,
                gameTime,
                teamId,
                playerId,
                outcome,
                shotOutcomeZone,
                locationWithinSection,
                pitchLocation,
                wasSaved,
                isTeamSave);

        internal int InsertShot(
            GameActionRelativePosition position,
            DateTime insertedAtUtc,
            TimeSpan gameTime,
            TeamId teamId,
            int playerId,
            ShotOutcome outcome,
            ShotOutcomeZone? shotOutcomeZone,
            Location locationWithinSection,
            Location pitchLocation,
            bool? wasSaved,
            bool isTeamSave) =>
            _actionLog.InsertShot(
                position,
                insertedAtUtc,
                gameTime,
                teamId,
                playerId,
                outcome,
                shotOutcomeZone,
                locationWithinSection,
                pitchLocation,
                wasSaved,
                isTeamSave);

        /// <summary>
        /// Returns the booking's id, so later calls can assign its card type, team member and
        /// reason.
        /// </summary>
        internal int AwardCard(TimeSpan timeSpan, DateTime actualTimeUtc, TeamId teamId, CardType cardType)
        {
            var gameTime = _gameState.GetCurrentPhaseGameTime(timeSpan, actualTimeUtc);
            return _actionLog.AwardCard(gameTime, teamId, cardType);
        }

        /// <summary>
        /// A card created from another action uses only actualTimeUtc; no game time is computed
        /// here.
        /// </summary>
        internal void AwardCardCausingAction(DateTime actualTimeUtc, CardType cardType, int effectActionId)
            => _actionLog.AwardCardCausingAction(actualTimeUtc, cardType, effectActionId);

        /// <summary>
        /// The With and Without Recalculation variants go to separate action-log methods. The
        /// caller chooses which one, and this class adds nothing to either.
        /// </summary>
        internal void AssignCardTypeWithRecalculation(int bookingId, CardType cardType)
            => _actionLog.AssignCardTypeWithRecalculation(bookingId, cardType);

        internal void AssignCardTypeWithoutRecalculation(int bookingId, CardType cardType) =>
            _actionLog.AssignCardTypeWithoutRecalculation(bookingId, cardType);

        internal void AllocateCardToTeamMemberWithRecalculation(int bookingId, int teamMemberId) =>
            _actionLog.AllocateCardToTeamMemberWithRecalculation(bookingId, teamMemberId);

        internal void AllocateCardToTeamMemberWithoutRecalculation(int bookingId, int teamMemberId) =>
            _actionLog.AllocateCardToTeamMemberWithoutRecalculation(bookingId, teamMemberId);

        internal void AssignBookingReason(int bookingId, BookingReason reason) =>
            _actionLog.AssignBookingReason(bookingId, reason);

        public void EditBooking(
            int gameActionId,
            TeamId teamId,
            CardType type,
            TimeSpan gameTime,
            int? teamMemberId,
            BookingReason? reason,
            DateTime editTimeUtc) =>
            _actionLog.EditBooking(gameActionId, teamId, type, gameTime, teamMemberId, reason, editTimeUtc);

        internal int InsertBooking(
            GameActionRelativePosition position,
            TeamId teamId,
            CardType cardType,
            TimeSpan gameTime,
            int? teamMemberId,
            BookingReason? reason,
            DateTime insertedAtUtc) =>
            _actionLog.InsertBooking(position, teamId, cardType, gameTime, teamMemberId, reason, insertedAtUtc);

        /// <summary>
        /// Bulk substitution for both teams, each given a player array and a goalkeeper id. Delay
        /// and interruption are cancelled before the time is converted and logged.
        /// </summary>
        internal void WaveSubstitutePlayers(
            TimeSpan gameTime,
            DateTime actualTimeUtc,
            int[] teamOnePlayers,
            int teamOneGoalKeeper,
            int[] teamTwoPlayers,
            int teamTwoGoalKeeper)
        {
            _gameState.CancelDelayAndInterruption(actualTimeUtc);
            _actionLog.WaveSubstitutePlayers(
                _gameState.GetCurrentPhaseGameTime(gameTime, actualTimeUtc),
                teamOnePlayers,
                teamOneGoalKeeper,
                teamTwoPlayers,
                teamTwoGoalKeeper);
        }

        /// <summary>
        /// Single substitution entry. CancelDelayAndInterruption runs before the time conversion,
        /// the reverse of the order in AddShot and AddGoal.
        /// </summary>
        internal void RegisterSubstitution(
            TimeSpan gameTime,
            DateTime actualTimeUtc,
            TeamId teamId,
            int playerId,
            bool isOut)
        {
            _gameState.CancelDelayAndInterruption(actualTimeUtc);
            _actionLog.RegisterSubstitution(
                _gameState.GetCurrentPhaseGameTime(gameTime, actualTimeUtc),
                teamId,
                playerId,
                isOut);
        }

        internal void SetPlayerInSubstitution(int substitutionId, int playerId, bool isOut)
            => _actionLog.SetPlayerInSubstitution(substitutionId, playerId, isOut);

        /// <summary>
        /// Confirms a batch of substitution ids in one call.
        /// </summary>
        internal void ConfirmSubstitutions(int[] substitutionsToConfirmIds) =>
            _actionLog.ConfirmSubstitutions(substitutionsToConfirmIds);

        internal void DeletePlayerFromSubstitution(int substitutionId, int playerToRemove, DateTime deletionTime) =>
            _actionLog.DeletePlayerFromSubstitution(substitutionId, playerToRemove, deletionTime);

        internal void EditSubstitution(
            DateTime timeStampUtc,
            int substitutionId,
            TimeSpan gameTime,
            TeamId teamId,
            int inPlayerId,
            int outPlayerId) =>
            _actionLog.EditSubstitution(timeStampUtc, substitutionId, gameTime, teamId, inPlayerId, outPlayerId);

        internal int InsertSubstitution(
            GameActionRelativePosition position,
            TimeSpan gameTime,
            TeamId teamId,
            int inPlayerId,
            int outPlayerId,
            DateTime insertedAtUtc) =>
            _actionLog.InsertSubstitution(position, gameTime, teamId, inPlayerId, outPlayerId, insertedAtUtc);

        /// <summary>
        /// A goalkeeper change uses the converted phase time but does not cancel delays or
        /// interruptions.
        /// </summary>
        internal void ChangeActiveGoalKeeper(TeamId teamId, int playerId, TimeSpan gameTime, DateTime actualTimeUtc) =>
            _actionLog.ChangeActiveGoalKeeper(teamId, playerId, _gameState.GetCurrentPhaseGameTime(gameTime, actualTimeUtc));

        internal int InsertGoalKeeperChange(
            TeamId teamId,
            int enteringPlayerId,
            int leavingPlayerId,
            TimeSpan gameTime,
            GameActionRelativePosition position,
            DateTime insertedAtUtc) =>
            _actionLog.InsertGoalKeeperChange(teamId, enteringPlayerId, leavingPlayerId, gameTime, position, insertedAtUtc);

        /// <summary>
        /// Returns the new goal's id. The phase time is read from the game state before
        /// CancelDelayAndInterruption runs.
        /// </summary>
        internal int AddGoal(TimeSpan gameTime, DateTime actualTimeUtc, TeamId goalForTeam)
        {
            var phaseGameTime = _gameState.GetCurrentPhaseGameTime(gameTime, actualTimeUtc);

            _gameState.CancelDelayAndInterruption(actualTimeUtc);
            return _actionLog.AddGoal(phaseGameTime, goalForTeam);
        }

        /// <summary>
        /// A goal caused by another action. Like AddShotFromAction, it does not cancel delays, and
        /// it returns the new goal's id.
        /// </summary>
        internal int AddGoalFromAction(TimeSpan gameTime, DateTime actualTimeUtc, TeamId teamId, int causedByActionId)
            => _actionLog.AddGoalFromAction(
                _gameState.GetCurrentPhaseGameTime(gameTime, actualTimeUtc),
                teamId,
                causedByActionId);

        /// <summary>
        /// Scorer, assist and second assist each take a team together with a nullable player id.
        /// </summary>
        internal void AllocateGoalToPlayer(int goalId, TeamId teamId, int? scorerPlayerId) =>
            _actionLog.AllocateGoalToPlayer(goalId, teamId, scorerPlayerId);

        internal void AssignGoalPitchLocation(int goalId, Location pitchLocation) =>
            _actionLog.AssignGoalPitchLocation(goalId, pitchLocation);

        internal void AssignGoalNetSection(int goalId, GoalNetSection section, Location goalNetLocation) =>
            _actionLog.AssignGoalNetSection(goalId, section, goalNetLocation);

        internal void AssignGoalScoringBodyPart(int goalId, GoalScoringBodyPart bodyPart) =>
            _actionLog.AssignGoalScoringBodyPart(goalId, bodyPart);

        internal void AddAssist(int goalId, TeamId teamId, int? playerId) =>
            _actionLog.AddAssist(goalId, teamId, playerId);

        internal void AddSecondAssist(int goalId, TeamId teamId, int? playerId) =>
            _actionLog.AddSecondAssist(goalId, teamId, playerId);

        /// <summary>
        /// Edits every goal field in one call with the raw game time. Nullable team, player and
        /// detail values are passed to the action log as given.
        /// </summary>
        internal void EditGoal(
            int goalId,
            TimeSpan gameTime,
            DateTime editedAtUtc,
            TeamId? goalForTeamId,
            TeamId? scorerTeamId,
            int? scorerPlayerId,
            Location pitchLocation,
            GoalNetSection? goalNetSection,
            Location goalNetLocation,
            GoalScoringBodyPart? scoringBodyPart,
            TeamId? assistedByTeamId,
            int? assistedByPlayerId,
            int? secondAssistPlayerId,
            string description,
            VarOutcome? varOutcome,
            VarReason? varReason) =>
            _actionLog.EditGoal(
                goalId,
                gameTime,
                editedAtUtc,
                goalForTeamId,
                scorerTeamId,
                scorerPlayerId,
                pitchLocation,
                goalNetSection,
                goalNetLocation,
                scoringBodyPart,
                assistedByTeamId,
                assistedByPlayerId,
                secondAssistPlayerId,
                description);

        /// <summary>
        /// Returns the new goal's id; position decides where in the log the goal is placed.
        /// </summary>
        internal int InsertGoal(
            GameActionRelativePosition position,
            TimeSpan gameTime,
            DateTime insertedAtUtc,
            TeamId? goalForTeamId,
            TeamId? scorerTeamId,
            int? scorerPlayerId,
            Location pitchLocation,
            GoalNetSection? goalNetSection,
            Location goalNetLocation,
            GoalScoringBodyPart? scoringBodyPart,
            TeamId? assistedByTeamId,
            int? assistedByPlayerId,
            int? secondAssistPlayerId,
            string description,
            VarOutcome? varOutcome,
            VarReason? varReason) =>
            _actionLog.InsertGoal(
                position,
                gameTime,
                insertedAtUtc,
                goalForTeamId,
                scorerTeamId,
                scorerPlayerId,
                pitchLocation,
                goalNetSection,
                goalNetLocation,
                scoringBodyPart,
                assistedByTeamId,
                assistedByPlayerId,
                secondAssistPlayerId,
                description);

        /// <summary>
        /// The action is fetched before confirmation so that its type and game time can decide
        /// whether the ball is cleared. The pitch is cleared before the log confirms the action.
        /// </summary>
        internal void ConfirmGameAction(int gameActionId, DateTime confirmTimeUtc)
        {
            var action = _actionLog.GetGameAction(gameActionId);
            ClearPitchIfRequiredAfterAction(action);
            _actionLog.ConfirmGameAction(gameActionId, confirmTimeUtc);
        }

        /// <summary>
        /// Clears the ball only for a Goal or Penalty whose game time lies in the current period.
        /// An action from another period returns early, so confirming it later does not touch the
        /// present ball state.
        /// </summary>
        void ClearPitchIfRequiredAfterAction(GameAction gameAction)
        {
            if (gameAction.GameTime.Period.Id != CurrentPeriod.Id) {
                return;
            }

            if (gameAction is Goal || gameAction is Penalty) {
                _ball.ClearBallFromPitch(gameAction.GameTime);
            }
        }

        /// <summary>
        /// Injury capture converts the time but does not cancel delays; isOffPitch is passed
        /// through unchanged.
        /// </summary>
        internal void AddInjury(TimeSpan gameTime, DateTime actualTimeUtc, TeamId teamId, bool isOffPitch) =>
            _actionLog.AddInjury(_gameState.GetCurrentPhaseGameTime(gameTime, actualTimeUtc), teamId, isOffPitch);

        internal void AllocateInjuryToPlayer(int injuryId, int playerId) =>
            _actionLog.AllocateInjuryToPlayer(injuryId, playerId);

        /// <summary>
        /// A recovery is logged at the converted phase time against a team and player.
        /// InsertPlayerRecovery and EditPlayerRecovery instead link to an existing injury id.
        /// </summary>
        internal void RecoverPlayerFromInjury(TimeSpan gameTime, DateTime actualTimeUtc, TeamId teamId, int playerId) =>
            _actionLog.RecoverPlayerFromInjury(
                _gameState.GetCurrentPhaseGameTime(gameTime, actualTimeUtc), teamId, playerId);

        internal void EditInjury(
            int injuryId,
            TeamId teamId,
            bool isOffPitch,
            int? playerId,
            TimeSpan gameTime,
            DateTime editTimeUtc) =>
            _actionLog.EditInjury(injuryId, teamId, isOffPitch, playerId, gameTime, editTimeUtc);

        internal int InsertInjury(
            GameActionRelativePosition position,
            TeamId teamId,
            bool isOffPitch,
            int? playerId,
            TimeSpan gameTime,
            DateTime insertedAtUtc) =>
            _actionLog.InsertInjury(position, teamId, isOffPitch, playerId, gameTime, insertedAtUtc);


        public int InsertPlayerRecovery(
            GameActionRelativePosition position,
            int injuryId,
            TimeSpan gameTime,
            DateTime insertedAtUtc) =>
            _actionLog.InsertPlayerRecovery(position, injuryId, gameTime, insertedAtUtc);

        public void EditPlayerRecovery(int recoveryId, int injuryId, TimeSpan gameTime, DateTime editTimeUtc) =>
            _actionLog.EditPlayerRecovery(recoveryId, injuryId, gameTime, editTimeUtc);

        /// <summary>
        /// The corner is logged without a pitch corner. The ball is moved only when
        /// AssignPitchCorner later supplies one.
        /// </summary>
        public void AddCorner(TimeSpan gameTime, DateTime actualTimeUtc, TeamId teamId)
        {
            var phaseGameTime = _gameState.GetCurrentPhaseGameTime(gameTime, actualTimeUtc);
            _gameState.CancelDelayAndInterruption(actualTimeUtc);
            _actionLog.AddCorner(phaseGameTime, teamId);
        }

        /// <summary>
        /// Reads the action as a CornerAction first to get its GameTime. It then stores the pitch
        /// corner and moves the ball there at the corner's own game time, not at the current clock.
        /// </summary>
        public void AssignPitchCorner(int gameActionId, Location pitchCorner)
        {
            var corner = _actionLog.GetGameAction<CornerAction>(gameActionId);
            _actionLog.AssignPitchCorner(gameActionId, pitchCorner);
            _ball.ChangeBallLocation(corner.GameTime, pitchCorner);
        }

        /// <summary>
        /// Corner edits carry separate conceded and taken times and locations; none of them move
        /// the ball.
        /// </summary>
        public void EditCorner(
            int gameActionId,
            DateTime timeStampUtc,
            TimeSpan concededGameTime,
            TimeSpan takenGameTime,
            Location takenLocation,
            TeamId teamId,
            Location pitchCorner) =>
            _actionLog.EditCorner(
                gameActionId,
                timeStampUtc,
                concededGameTime,
                takenGameTime,
                takenLocation,
                teamId,
                pitchCorner);

        public int InsertCorner(
            DateTime insertedTimeUtc,
            TeamId teamId,
            Location pitchCorner,
            Location takenLocation,
            TimeSpan concededGameTime,
            TimeSpan takenGameTime,
            GameActionRelativePosition position) =>
            _actionLog.InsertCorner(
                insertedTimeUtc,
                teamId,
                pitchCorner,
                takenLocation,
                concededGameTime,
                takenGameTime,
                position);

        /// <summary>
        /// After the throw-in is logged, possession passes to teamId at the same phase game time.
        /// Its location is set later by AssignThrowInLocation, which does not move the ball.
        /// </summary>
        internal void AddThrowIn(TimeSpan gameTime, DateTime actualTimeUtc, TeamId teamId)
        {
            var phaseGameTime = _gameState.GetCurrentPhaseGameTime(gameTime, actualTimeUtc);
            _gameState.CancelDelayAndInterruption(actualTimeUtc);
            _actionLog.AddThrowIn(phaseGameTime, teamId);
            _ball.ChangeBallPossession(phaseGameTime, teamId);
        }

        internal void AssignThrowInLocation(int throwInId, Location pitchLocation) =>
            _actionLog.AssignThrowInLocation(throwInId, pitchLocation);

        internal void EditThrowIn(
            int throwInId,
            DateTime dateTimeUtc,
            TimeSpan concededGameTime,
            TimeSpan takenGameTime,
            TeamId teamId,
            Location location,
            Location takenLocation) =>
            _actionLog.EditThrowIn(
                throwInId,
                dateTimeUtc,
                concededGameTime,
                takenGameTime,
                teamId,
                location,
                takenLocation);

        internal int InsertThrowIn(
            TimeSpan gameTime,
            TimeSpan takenTime,
            DateTime insertTimeUtc,
            TeamId teamId,
            Location location,
            Location takenLocation,
            GameActionRelativePosition position) =>
            _actionLog.InsertThrowIn(gameTime, takenTime, insertTimeUtc, teamId, location, takenLocation, position);

        /// <summary>
        /// Returns the new penalty's id. The time is converted before delays are cancelled, whereas
        /// AddPenaltyFromAction below cancels first and converts inside the call.
        /// </summary>
        public int AddPenalty(
            TeamId teamId,
            TimeSpan gameTime,
            DateTime actualTimeUtc)
        {
            var phaseGameTime = _gameState.GetCurrentPhaseGameTime(gameTime, actualTimeUtc);
            _gameState.CancelDelayAndInterruption(actualTimeUtc);
            return _actionLog.AddPenalty(teamId, phaseGameTime);
        }

        public int AddPenaltyFromAction(
            TeamId teamId,
            TimeSpan gameTime,
            DateTime actualTimeUtc,
            int causedByActionId)
        {
            _gameState.CancelDelayAndInterruption(actualTimeUtc);

            return _actionLog.AddPenaltyFromAction(teamId,
                _gameState.GetCurrentPhaseGameTime(gameTime, actualTimeUtc), causedByActionId);
        }

        /// <summary>
        /// Like AssignPitchCorner, the penalty is read first, so the ball moves at the penalty's
        /// own game time.
        /// </summary>
        public void AssignPenaltyPitchLocation(int penaltyId, Location pitchLocation)
        {
            var penalty = _actionLog.GetGameAction<Penalty>(penaltyId);
            _actionLog.AssignPenaltyPitchLocation(penaltyId, pitchLocation);
            _ball.ChangeBallLocation(penalty.GameTime, pitchLocation);
        }

        public void AssignPenaltyReason(int penaltyId, PenaltyReason reason) =>
            _actionLog.AssignPenaltyReason(penaltyId, reason);

        internal void AssignPenaltyFoulCommitter(int penaltyId, int playerId) =>
            _actionLog.AssignPenaltyFoulCommitter(penaltyId, playerId);

        internal void AssignPenaltyFoulAgainstPlayer(int penaltyId, int playerId) =>
            _actionLog.AssignPenaltyFoulAgainstPlayer(penaltyId, playerId);

        internal void AssignPenaltyTaker(int penaltyId, int playerId) =>
            _actionLog.AssignPenaltyTaker(penaltyId, playerId);

        /// <summary>
        /// Among the penalty detail setters, only the outcome takes a game time and a time stamp.
        /// </summary>
        internal void AssignPenaltyOutcome(
            int penaltyId,
            PenaltyOutcome outcome,
            TimeSpan gameTime,
            DateTime timeStampUtc) =>
            _actionLog.AssignPenaltyOutcome(penaltyId, outcome, gameTime, timeStampUtc);

        internal void AssignPenaltyOutcomeLocation(
            int penaltyId,
            ShotOutcomeZone section,
            Location locationWithinSection) =>
            _actionLog.AssignPenaltyOutcomeLocation(penaltyId, section, locationWithinSection);

        internal void AssignPenaltySave(int penaltyId, bool wasSaved) =>
            _actionLog.AssignPenaltySave(penaltyId, wasSaved);

        public void RetakePenalty(int penaltyId) => _actionLog.RetakePenalty(penaltyId);

        internal void ConfirmPenaltyGoal(int penaltyId, DateTime confirmTimeUtc) =>
            _actionLog.ConfirmPenaltyGoal(penaltyId, confirmTimeUtc);

        /// <summary>
        /// Passes the raw declared and taken times and every detail, including retakesCount and
        /// causedByActionId, to the action log in one call.
        /// </summary>
        internal void EditPenalty(int penaltyId, TimeSpan declaredGameTime, TimeSpan takenGameTime,
            DateTime editedAtUtc, TeamId penaltyForTeamId, Location pitchLocation, PenaltyReason? reason,
            int? fouledPlayerId, int? foulAgainstPlayerId, int? takerPlayerId, PenaltyOutcome? outcome,
            ShotOutcomeZone? section, Location locationWithinSection, int retakesCount, bool wasSaved,
            string description, int? causedByActionId, VarOutcome? varOutcome, VarReason? varReason) =>
            _actionLog.EditPenalty(penaltyId, declaredGameTime, takenGameTime, editedAtUtc, penaltyForTeamId,
                pitchLocation, reason, fouledPlayerId, foulAgainstPlayerId, takerPlayerId, outcome, section,
                locationWithinSection, retakesCount, wasSaved, description, causedByActionId);

        internal int InsertPenalty(TimeSpan concededGameTime, TimeSpan takenGameTime, DateTime insertedTimeUtc,
            TeamId penaltyForTeamId, Location pitchLocation, PenaltyReason? reason, int? fouledPlayerId,
            int? foulAgainstPlayerId, int? takerPlayerId, PenaltyOutcome? outcome, ShotOutcomeZone? section,
            Location locationWithinSection, int retakesCount, bool wasSaved, string description,
            GameActionRelativePosition position, int? causedByActionId, VarOutcome? varOutcome,
            VarReason? varReason) =>
            _actionLog.InsertPenalty(concededGameTime, takenGameTime, insertedTimeUtc, penaltyForTeamId,
                pitchLocation, reason, fouledPlayerId, foulAgainstPlayerId, takerPlayerId, outcome, section,
                locationWithinSection, retakesCount, wasSaved, description, position, causedByActionId);

        /// <summary>
        /// Packs the per-team arguments into TeamsValue pairs, team one first, so the action log
        /// receives takers and goalkeepers as two paired values.
        /// </summary>
        internal void ChangePlayersForPenaltyShootout(
            int[] teamOneTakers, int teamOneGoalkeeper, int[] teamTwoTakers, int teamTwoGoalkeeper,
            DateTime actualTimeUtc) =>
            _actionLog.ChangePlayersForPenaltyShootout(TeamsValue.Of<int[]>(teamOneTakers, teamTwoTakers),
                TeamsValue.Of<int>(teamOneGoalkeeper, teamTwoGoalkeeper), actualTimeUtc);

        public void EditPenaltyShootoutPlayersChange(
            int actionId, int[] teamOneTakers, int teamOneGoalkeeper, int[] teamTwoTakers,
            int teamTwoGoalkeeper,
            DateTime editTimeUtc) =>
            _actionLog.EditPenaltyShootoutPlayersChange(actionId,
                TeamsValue.Of<int[]>(teamOneTakers, teamTwoTakers),
                TeamsValue.Of<int>(teamOneGoalkeeper, teamTwoGoalkeeper), editTimeUtc);

        /// <summary>
        /// Shootout kicks use only actualTimeUtc, with no phase game time. Delay and interruption
        /// are cancelled before the kick is logged.
        /// </summary>
        internal int AddPenaltyShootout(TeamId teamId, int playerId, DateTime actualTimeUtc)
        {
            _gameState.CancelDelayAndInterruption(actualTimeUtc);
            return _actionLog.AddPenaltyShootout(teamId, playerId, actualTimeUtc);
        }

        internal void AssignPenaltyShootoutOutcome(int penaltyShootoutId, PenaltyOutcome outcome) =>
            _actionLog.AssignPenaltyShootoutOutcome(penaltyShootoutId, outcome);

        internal void AssignPenaltyShootoutOutcomeLocation(int penaltyShootoutId, ShotOutcomeZone outcomeZone,
            Location locationWithinZone) =>
            _actionLog.AssignPenaltyShootoutOutcomeLocation(penaltyShootoutId, outcomeZone, locationWithinZone);

        internal void RetakePenaltyShootout(int penaltyShootoutId) =>
            _actionLog.RetakePenaltyShootout(penaltyShootoutId);

        internal void AssignPenaltyShootoutSave(int penaltyShootoutId, bool wasSaved) =>
            _actionLog.AssignPenaltyShootoutSave(penaltyShootoutId, wasSaved);

        internal void ConfirmPenaltyShootoutGoal(int penaltyShootoutId) =>
            _actionLog.ConfirmPenaltyShootoutGoal(penaltyShootoutId);

        internal void AssignPenaltyShootoutTaker(int penaltyShootoutId, int playerId) =>
            _actionLog.AssignPenaltyShootoutTaker(penaltyShootoutId, playerId);

        internal void EditPenaltyShootout(int penaltyShootoutId, DateTime editTimeUtc, TeamId teamId, int? playerId,
            PenaltyOutcome? outcome, ShotOutcomeZone? outcomeZone, Location locationWithinZOne, bool? wasSaved,
            int retakesCount, string description, VarOutcome? varOutcome, VarReason? varReason) =>
            _actionLog.EditPenaltyShootout(penaltyShootoutId, editTimeUtc, teamId, playerId, outcome, outcomeZone,
                locationWithinZOne, wasSaved, retakesCount, description);

        /// <summary>
        /// Builds the game time itself instead of taking one from the caller.
        /// </summary>
        internal int InsertPenaltyShootout(
            DateTime insertedTimeUtc, TeamId teamId, int? playerId, PenaltyOutcome? outcome,
            ShotOutcomeZone? outcomeZone, Location locationWithinZone, bool? wasSaved, int retakesCount,
            string description, GameActionRelativePosition position, VarOutcome? varOutcome,
            VarReason? varReason)
        {
            // The penalty shootout period comes from the rules, and the time is that period's
            // StartTime stamped with insertedTimeUtc. Every inserted shootout kick therefore
            // carries the same period start time, and its place in the log comes from position.
            var penaltyShootoutPeriod = _gameSetup.Rules.GetPeriod(Phase.PenaltyShootout);
            var gameTime = new GameTime(
                penaltyShootoutPeriod, penaltyShootoutPeriod.StartTime, insertedTimeUtc);
            
            return _actionLog.InsertPenaltyShootout(
                insertedTimeUtc, gameTime, teamId, playerId, outcome, outcomeZone, locationWithinZone,
                wasSaved, retakesCount, description, position);
        }

        /// <summary>
        /// Converts the time, cancels delays, then logs. Location, reason and players are assigned
        /// afterwards by the setters below.
        /// </summary>
        internal void AddFreeKick(TimeSpan gameTime, DateTime actualTimeUtc, TeamId teamId)
        {
            var phaseGameTime = _gameState.GetCurrentPhaseGameTime(gameTime, actualTimeUtc);
            _gameState.CancelDelayAndInterruption(actualTimeUtc);
            _actionLog.AddFreeKick(phaseGameTime, teamId);
        }

        /// <summary>
        /// Unlike AddShotFromAction, this caused-by variant also cancels delays and interruptions.
        /// </summary>
        internal void AddFreeKickFromAction(
            TimeSpan gameTime,
            DateTime actualTimeUtc,
            TeamId teamId,
            int causedByActionId)
        {
            var phaseGameTime = _gameState.GetCurrentPhaseGameTime(gameTime, actualTimeUtc);
            _gameState.CancelDelayAndInterruption(actualTimeUtc);
            _actionLog.AddFreeKickFromAction(phaseGameTime, teamId, causedByActionId);
        }

        internal void AssignFreeKickLocation(int freeKickId, Location pitchLocation) =>
            _actionLog.AssignFreeKickLocation(freeKickId, pitchLocation);

        internal void AssignFreeKickReason(int freeKickId, FreeKickReason reason) =>
            _actionLog.AssignFreeKickReason(freeKickId, reason);

        /// <summary>
        /// The committing and suffering player ids are nullable.
        /// </summary>
        internal void AssignFreeKickCommittedPlayer(int freeKickId, int? playerId) =>
            _actionLog.AssignFreeKickCommittedPlayer(freeKickId, playerId);

        internal void AssignFreeKickSufferedPlayer(int freeKickId, int? playerId) =>
            _actionLog.AssignFreeKickSufferedPlayer(freeKickId, playerId);

        internal void EditFreeKick(
            int freeKickId,
            DateTime dateTimeUtc,
            TimeSpan concededGameTime,
            TimeSpan takenGameTime,
            Location takenLocation,
            TeamId teamId,
            Location pitchLocation,
            FreeKickReason? reason,
            int? sufferedPlayerId,
            int? committedPlayerId,
            int? causedByActionId) =>
            _actionLog.EditFreeKick(
                freeKickId,
                dateTimeUtc,
                concededGameTime,
                takenGameTime,
                takenLocation,
                teamId,
                pitchLocation,
                reason,
                sufferedPlayerId,
                committedPlayerId,
                causedByActionId);

        internal int InsertFreeKick(
            DateTime insertedTimeUtc,
            TimeSpan concededGameTime,
            TimeSpan takenGameTime,
            Location takenLocation,
            TeamId teamId,
            Location pitchLocation,
            FreeKickReason? reason,
            int? sufferedPlayerId,
            int? committedPlayerId,
            GameActionRelativePosition position,
            int? causedByActionId) =>
            _actionLog.InsertFreeKick(
                insertedTimeUtc,
                concededGameTime,
                takenGameTime,
                takenLocation,
                teamId,
                pitchLocation,
                reason,
                sufferedPlayerId,
                committedPlayerId,
                position,
                causedByActionId);

        /// <summary>
        /// After the goal kick is logged, its pitch location is set from teamId alone through
        /// AssignGoalKickPitchLocation. Possession then changes to teamId at the same phase time,
        /// with true as the third argument.
        /// </summary>
        internal void AddGoalKick(TimeSpan gameTime, DateTime actualTimeUtc, TeamId teamId)
        {
            var phaseGameTime = _gameState.GetCurrentPhaseGameTime(gameTime, actualTimeUtc);
            _gameState.CancelDelayAndInterruption(actualTimeUtc);

            var goalKickId = _actionLog.AddGoalKick(phaseGameTime, teamId);
            _actionLog.AssignGoalKickPitchLocation(goalKickId, teamId);

            _ball.ChangeBallPossession(phaseGameTime, teamId, true);
        }

        internal void EditGoalKick(
            int goalKickId,
            DateTime dateTimeUtc,
            TimeSpan concededGameTime,
            TimeSpan takenGameTime,
            TeamId teamId,
            Location takenLocation,
            Location pitchLocation) =>
            _actionLog.EditGoalKick(
                goalKickId,
                dateTimeUtc,
                concededGameTime,
                takenGameTime,
                teamId,
                takenLocation,
                pitchLocation);

        internal int InsertGoalKick(
            GameActionRelativePosition position,
            DateTime insertedTimeUtc,
            TimeSpan concededGameTime,
            TimeSpan takenGameTime,
            TeamId teamId,
            Location takenLocation,
            Location pitchLocation) =>
            _actionLog.InsertGoalKick(
                position,
                insertedTimeUtc,
                concededGameTime,
                takenGameTime,
                teamId,
                takenLocation,
                pitchLocation);

        /// <summary>
        /// Logs a VAR action at the converted time together with the risk aggregate's current
        /// VarRisk value at the moment of the call.
        /// </summary>
        public void AddVar(TimeSpan gameTime, DateTime actualTimeUtc)
        {
            var phaseGameTime = _gameState.GetCurrentPhaseGameTime(gameTime, actualTimeUtc);
            _actionLog.AddVar(phaseGameTime, actualTimeUtc, _risk.VarRisk);
        }

        public void EditVar(
            int varActionId,
            int? actionUnderReviewId,
            TeamId teamId,
            VarReason? reason,
            VarOutcome outcome,
            TimeSpan gameTime,
            DateTime actualTimeUtc) =>
            _actionLog.EditVar(varActionId, actionUnderReviewId, teamId, reason, outcome, gameTime, actualTimeUtc);

        /// <summary>
        /// Unlike the other inserts, the raw gameTime is first resolved through
        /// GetInsertActionGameTime using the same position. The resolved GameTime is what reaches
        /// the action log.
        /// </summary>
        public int InsertVar(
            int? actionUnderReviewId,
            TeamId teamId,
            VarReason reason,
            VarOutcome outcome,
            TimeSpan gameTime,
            GameActionRelativePosition position,
            DateTime actualTimeUtc) =>
            _actionLog.InsertVar(
                actionUnderReviewId,
                reason,
                outcome,
                teamId,
                GetInsertActionGameTime(position, gameTime),
                position,
                actualTimeUtc);

        /// <summary>
        /// Links the VAR action to the action under review, stamped with updateTimeUtc.
        /// </summary>
        public void AssignVar(int varId, int actionUnderReviewId, DateTime updateTimeUtc) =>
            _actionLog.AssignVar(actionUnderReviewId, varId, updateTimeUtc);

        public void AssignVarOutcome(int gameActionId, VarOutcome outcome, DateTime updateTimeUtc) =>
            _actionLog.AssignVarOutcome(gameActionId, outcome, updateTimeUtc);

        public void AssignVarReason(int gameActionId, VarReason reason, DateTime updateTimeUtc) =>
            _actionLog.AssignVarReason(gameActionId, reason, updateTimeUtc);

        public void AssignVarTeam(int gameActionId, TeamId teamId, DateTime updateTimeUtc) =>
            _actionLog.AssignVarTeam(gameActionId, teamId, updateTimeUtc);

        /// <summary>
        /// A VAR action is removed through the general DeleteGameAction path, with no VAR-specific
        /// handling here.
        /// </summary>
        public void DeleteVar(int gameActionId, DateTime deletedTime) =>
            _actionLog.DeleteGameAction(gameActionId, deletedTime);

        /// <summary>
        /// Taking an action records where and when it was taken, then moves the ball to that
        /// location at the same phase time, after delays are cancelled.
        /// </summary>
        public void TakeGameAction(int gameActionId, TimeSpan gameTime, Location location, DateTime actualTimeUtc)
        {
            var phaseGameTime = _gameState.GetCurrentPhaseGameTime(gameTime, actualTimeUtc);
            _gameState.CancelDelayAndInterruption(actualTimeUtc);
            _actionLog.TakeGameAction(gameActionId, phaseGameTime, location);
            _ball.MoveBall(phaseGameTime, location);
        }

        /// <summary>
        /// Without a location only the log is updated: no delay cancel and no ball change.
        /// </summary>
        public void TakeGameActionWithoutLocation(int gameActionId, TimeSpan gameTime, DateTime actualTimeUtc)
        {
            var phaseGameTime = _gameState.GetCurrentPhaseGameTime(gameTime, actualTimeUtc);

            _actionLog.TakeGameActionWithoutLocation(gameActionId, phaseGameTime);
        }

        /// <summary>
        /// Hold, resume, flag and unflag only forward to the action log.
        /// </summary>
        public void PutActionOnHold(int gameActionId) => _actionLog.PutActionOnHold(gameActionId);

        public void ResumeActionOnHold(int gameActionId) => _actionLog.ResumeActionOnHold(gameActionId);

        internal void FlagGameAction(int gameActionId, DateTime timeStampUtc) =>
            _actionLog.FlagGameAction(gameActionId, timeStampUtc);

        internal void UnFlagGameAction(int gameActionId, DateTime timeStampUtc) =>
            _actionLog.UnFlagGameAction(gameActionId, timeStampUtc);

        public void DeleteGameAction(int gameActionId, DateTime timeStampUtc) =>
            _actionLog.DeleteGameAction(gameActionId, timeStampUtc);

        /// <summary>
        /// Deleting a phase transition undoes its side effects around the log deletion. The action
        /// is fetched first because its type and game time drive every later step.
        /// </summary>
        public void DeletePeriodTransition(int gameActionId, DateTime deletionTimeStampUtc)
        {
            var gameAction = _actionLog.GetGameAction(gameActionId);

            // Deleting the game start also cancels any interruption, without validation.
            if (gameAction is GameStart) {
                _gameState.CancelGameInterruption(deletionTimeStampUtc);
            }

            // Every kind of transition resets possession to TeamId.None at the transition's game
            // time, with true as the third argument.
            _ball.ChangeBallPossession(gameAction.GameTime, TeamId.None, true);
            
            // For a phase start or the game start, the clock is stopped at the transition's own
            // time before the log entry is removed.
            if (gameAction is PhaseStartedAction || gameAction is GameStart) {
                _gameState.StopClock(deletionTimeStampUtc, gameAction.GameTime.Time);
            }

            _actionLog.DeletePeriodTransition(gameActionId, deletionTimeStampUtc);

            // After the deletion, removing a phase end restarts the clock at that end time unless
            // the phase type was ExtraTime. For example, deleting a regular phase end at 45:00
            // starts the clock from 45:00 again.
            if (gameAction is PhaseEndAction && gameAction.GameTime.Period.Id.Type != PhaseType.ExtraTime) {
                _gameState.StartClock(deletionTimeStampUtc, gameAction.GameTime.Time);
            }

            // Removing the setup action of a phase whose period number is 2 triggers the automatic
            // attack-direction switch; setups with other period numbers do not.
            if (gameAction is PhaseSetupAction phaseSetupAction && phaseSetupAction.GameTime.Period.Id.Number == 2) {
                _gameState.SwitchAttachDirectionsAutomatically();
            }
        }

        public void ChangePotentialInjuryTime(TimeSpan injuryTime, TimeSpan gameTime, DateTime actualTimeUtc) => 
            _gameState.ChangePotentialInjuryTime(injuryTime, gameTime, actualTimeUtc);

        /// <summary>
        /// Capture status changes are stamped with both wall-clock time and game time.
        /// </summary>
        public void ChangeStatsCaptureStatus(
            DateTime actualTimeUtc, TimeSpan gameTime, StatsTypes changedCaptureStatus) => 
            _gameState.ChangeStatsCaptureStatus(actualTimeUtc, gameTime, changedCaptureStatus);

        /// <summary>
        /// Risk commands go to the risk aggregate with the wall-clock stamp and the raw game time.
        /// ClearActionRisks takes any number of risk types through params, including none.
        /// </summary>
        public void ToggleActionRisk(
            DateTime actualTimeUtc, TimeSpan gameTime, ActionRisk actionRisk) => 
            _risk.ToggleActionRisk(actualTimeUtc, gameTime, actionRisk);

        public void ClearActionRisks(
            DateTime actualTimeUtc, TimeSpan gameTime, params ActionRiskType[] actionRiskTypes) => 
            _risk.ClearActionRisks(actualTimeUtc, gameTime, actionRiskTypes);

        public void ToggleVarRisk(DateTime actualTimeUtc, TimeSpan gameTime) => 
            _risk.ToggleVarRisk(actualTimeUtc, gameTime);

        public void ClearVarRisk(DateTime actualTimeUtc, TimeSpan gameTime) => 
            _risk.ClearVarRisk(actualTimeUtc, gameTime);

        public void ChangeVarRiskState(DateTime actualTimeUtc, TimeSpan gameTime, VarRisk varRisk) => 
            _risk.ChangeVarRisk(actualTimeUtc, gameTime, varRisk);
    }
}
