/*
 * Adds the initial jump ball and later jump-ball situations to a fixture's action log, and keeps
 * them up to date as events arrive. The initial jump ball depends on event order.
 * PlayersForJumpBallSelected stores both players' ids on the ActionLogValue, and
 * JumpBallRegistered adds the InitialJumpBallModel. JumpBallRecovered then looks that model up by
 * GameActionId, builds the won and lost result entries from the stored ids, inserts them after it,
 * and links them back. JumpBallEdited rewrites the stored ids and the linked results, so it needs
 * both earlier steps for the same action. Jump-ball situations are separate: one event adds them
 * and another edits them.
 */
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.JumpBalls;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.InitialJumpBall;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.JumpBallSituation;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Utils;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Aggregators
{
    internal class JumpBallActionLogAggregator
    {
        private readonly ActionLogAggregator aggregator;

        public JumpBallActionLogAggregator(ActionLogAggregator aggregator)
        {
            this.aggregator = aggregator;
        }

        public void RegisterEvents()
        {
            Dispatcher dispatcher = this.aggregator.EventDispatcher;

            dispatcher.Register<JumpBallRegisteredEventDto>(this, HandleEvent);
            dispatcher.Register<PlayersForJumpBallSelectedEventDto>(this, HandleEvent);
            dispatcher.Register<JumpBallRecoveredEventDto>(this, HandleEvent);
            dispatcher.Register<JumpBallEditedEventDto>(this, HandleEvent);
            dispatcher.Register<JumpBallSituationRegisteredEventDto>(this, HandleEvent);
            dispatcher.Register<JumpBallSituationEditedEventDto>(this, HandleEvent);
        }

        private void HandleEvent(PlayersForJumpBallSelectedEventDto @event)
        {
            ActionLogValue actionFile = this.aggregator.GetOrCreateActionLogValue(@event.FixtureId);

            // These ids are only stored here; they are read later when the recovery or edit event
            // resolves the players.
            actionFile.Team1InitialJumpBallPlayerId = @event.Team1PlayerId;
            actionFile.Team2InitialJumpBallPlayerId = @event.Team2PlayerId;
        }

        private void HandleEvent(JumpBallRegisteredEventDto @event)
        {
            ActionLogValue actionFile = this.aggregator.GetOrCreateActionLogValue(@event.FixtureId);

            // The model is created with only its id and translated game time; its Won and Lost
            // results are filled in by the recovery handler.
            var initialJumpBall = new InitialJumpBallModel(@event.GameActionId, EventTranslator.Translate(@event.GameTime));
            actionFile.AddGameAction(initialJumpBall);
        }

        private void HandleEvent(JumpBallRecoveredEventDto @event)
        {
            ActionLogValue actionFile = this.aggregator.GetOrCreateActionLogValue(@event.FixtureId);

            var inGameTime = EventTranslator.Translate(@event.GameTime);
            // The winner's player id comes from the stored id of the winning team. If Team1 wins,
            // Team1InitialJumpBallPlayerId is used; otherwise Team2's is used.
            int winnerPlayerId = @event.WinnerTeamId == TeamIdDto.Team1Id
                ? actionFile.Team1InitialJumpBallPlayerId
                : actionFile.Team2InitialJumpBallPlayerId;

            // The loser's id is chosen the same way, keyed on WinnerTeamId.Opponent(). When the
            // winner is Team2, Opponent() must yield Team1Id for Team1's stored id to be picked.
            int loserPlayerId = @event.WinnerTeamId.Opponent() == TeamIdDto.Team1Id
                ? actionFile.Team1InitialJumpBallPlayerId
                : actionFile.Team2InitialJumpBallPlayerId;

            // The generic lookup expects an InitialJumpBallModel registered under this id by the
            // JumpBallRegistered handler.
            var initialJumpBall = actionFile.GetGameAction<InitialJumpBallModel>(@event.GameActionId);

            // Each result has its own id (JumpBallWonId or JumpBallLostId) but shares the
            // translated time and points back to the parent GameActionId.
            var won = new InitialJumpBallResultModel(
                @event.JumpBallWonId,
                inGameTime,
                @event.GameActionId,
                InitialJumpBallSubtype.Won)
            {
                Player = actionFile.GetPlayer(@event.WinnerTeamId, winnerPlayerId),
                TeamId = @event.WinnerTeamId,
            };

            var lost = new InitialJumpBallResultModel(
                @event.JumpBallLostId,
                inGameTime,
                @event.GameActionId,
                InitialJumpBallSubtype.Lost)
            {
                Player = actionFile.GetPlayer(@event.WinnerTeamId.Opponent(), loserPlayerId),
                TeamId = @event.WinnerTeamId.Opponent(),
            };

            // Both results are anchored to the parent action id; the won entry is inserted first
            // and the lost entry second.
            actionFile.AddAfter(@event.GameActionId, won);
            actionFile.AddAfter(@event.GameActionId, lost);

            // These links let JumpBallEdited reach the result entries later without searching the
            // log.
            initialJumpBall.Won = won;
            initialJumpBall.Lost = lost;
        }

        private void HandleEvent(JumpBallEditedEventDto @event)
        {
            ActionLogValue actionFile = this.aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            InitialJumpBallModel initialJumpBall = actionFile.GetGameAction<InitialJumpBallModel>(@event.GameActionId);

            // The stored ids are overwritten before the winner and loser are resolved, so the
            // lookups below use the edited players.
            actionFile.Team1InitialJumpBallPlayerId = @event.Team1PlayerId;
            actionFile.Team2InitialJumpBallPlayerId = @event.Team2PlayerId;

            int currentWinnerId = @event.WinnerTeamId == TeamIdDto.Team1Id
                ? actionFile.Team1InitialJumpBallPlayerId
                : actionFile.Team2InitialJumpBallPlayerId;

            int currentLoserId = @event.WinnerTeamId.Opponent() == TeamIdDto.Team1Id
                ? actionFile.Team1InitialJumpBallPlayerId
                : actionFile.Team2InitialJumpBallPlayerId;

            // The existing result models are changed in place, so their ids, times and log
            // positions stay the same. Won and Lost must already be set by a recovery event.
            initialJumpBall.Won.TeamId = @event.WinnerTeamId;
            initialJumpBall.Won.Player = actionFile.GetPlayer(@event.WinnerTeamId, currentWinnerId);
            initialJumpBall.Lost.TeamId = @event.WinnerTeamId.Opponent();
            initialJumpBall.Lost.Player = actionFile.GetPlayer(@event.WinnerTeamId.Opponent(), currentLoserId);
        }

        private void HandleEvent(JumpBallSituationRegisteredEventDto @event)
        {
            ActionLogValue actionFile = this.aggregator.GetOrCreateActionLogValue(@event.FixtureId);

            // The event's reason is mapped to the model's reason type by EventTranslator alongside
            // the game time.
            var jumpBallSituation = new JumpBallSituationModel(
                @event.GameActionId,
                EventTranslator.Translate(@event.GameTime),
                EventTranslator.ToJumpBallSituationReason(@event.Reason));

            actionFile.AddGameAction(jumpBallSituation);
        }

        private void HandleEvent(JumpBallSituationEditedEventDto @event)
        {
            ActionLogValue actionFile = this.aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            JumpBallSituationModel jumpBallSituation = actionFile.GetGameAction<JumpBallSituationModel>(@event.GameActionId);

            // An edit replaces both time and reason, even if only one of them changed.
            jumpBallSituation.InGameTime = EventTranslator.Translate(@event.GameTime);
            jumpBallSituation.Reason = EventTranslator.ToJumpBallSituationReason(@event.Reason);
        }
    }
}
