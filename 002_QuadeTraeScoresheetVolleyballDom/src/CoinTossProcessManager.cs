/*
 * Decides which coin toss a new gameset needs and asks for it through SendPendingCommand when a
 * gameset is initialized. It listens to the action log to remember the latest coin toss winner and
 * both teams' choices, which the mid-game variants reuse. An added coin toss is always recorded,
 * but an updated one only once it is confirmed and belongs to the current gameset. The ruleset's
 * coin toss configuration picks between a fresh toss, a winner-only mid-game toss and a fully
 * prefilled one.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.CoinToss;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Extensions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.CoinToss;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.Infrastructure.Commanding;

namespace QuadeTra.eScoresheet.Volleyball.Domain.ProcessManagers
{
    public class CoinTossProcessManager : ProcessManagerBase
    {
        /// <summary>
        /// Winner of the last recorded coin toss. The mid-game builders hand GetOppositeTeam of it
        /// to the next set and throw while it is null.
        /// </summary>
        private TeamId? _previousCoinTossWinnerTeamId;

        private CoinTossOption? _previousTeamOneChoice;

        private CoinTossOption? _previousTeamTwoChoice;

        public CoinTossProcessManager(ICommandSender commandSender, ISharedActionAggregator actionLogAggregator)
            : base(commandSender, actionLogAggregator)
        {
            actionLogAggregator.GamesetEvents.GamesetInitialized += HandleGamesetInitialized;
            actionLogAggregator.GameActionsEvents.ActionAddedAfter += HandleActionAddedAfter;
            actionLogAggregator.GameActionsEvents.ActionUpdated += HandleActionUpdated;
        }

        private void HandleGamesetInitialized(object sender, GamesetInitializedEventArgs @event)
        {
            SendPendingCommand(@event, GetCommand);
        }

        private void HandleActionAddedAfter(object sender, GameActionAddedEventArgs @event)
        {
            if (@event.GameAction is not CoinTossAction action)
            {
                return;
            }

            _previousCoinTossWinnerTeamId = action.WinnerTeamId;
            _previousTeamOneChoice = action.TeamOneChoice;
            _previousTeamTwoChoice = action.TeamTwoChoice;
        }

        private void HandleActionUpdated(object sender, GameActionUpdatedEventArgs @event)
        {
            // Edits count only after confirmation and only for the current gameset, so correcting
            // an earlier set's toss does not overwrite what the next set inherits.
            if (@event.GameAction is not CoinTossAction action || !action.IsConfirmed || action.GamesetNumber != SharedValue.Gameset.CurrentGamesetNumber)
            {
                return;
            }

            _previousCoinTossWinnerTeamId = action.WinnerTeamId;
            _previousTeamOneChoice = action.TeamOneChoice;
            _previousTeamTwoChoice = action.TeamTwoChoice;
        }

        /// <summary>
        /// Only the winner is cleared and the two choices keep their values, yet both mid-game
        /// builders still throw until a new coin toss supplies a winner.
        /// </summary>
        protected override void Initialize()
        {
            _previousCoinTossWinnerTeamId = null;
        }

        public Command? GetCommand(BaseEventArgs @event)
        {
            // isMidGame marks sets after the first that are not the tiebreak: set 1 gives false, a
            // regular set 3 gives true, and a tiebreak set gives false whatever its number.
            var isTiebreak = SharedValue.Gameset.Gamesets[SharedValue.Gameset.CurrentGamesetNumber].IsTiebreak;
            var isMidGame = SharedValue.Gameset.CurrentGamesetNumber > 1 && !isTiebreak;

            // A current gameset number of 0 yields no command.
            if (SharedValue.Gameset.CurrentGamesetNumber == 0)
            {
                return null;
            }

            // OnEverySet always asks for a fresh toss. The other two configurations use a fresh
            // toss for the first set and the tiebreak and differ only for the sets in between. Any
            // other value yields null.
            return GameRuleset.Ruleset.CoinTossConfiguration switch
            {
                CoinTossConfiguration.OnEverySet => CreateCoinTossCommand(@event, isTiebreak),
                CoinTossConfiguration.OnFirstSetAndTiebreakOnly => !isMidGame
                    ? CreateCoinTossCommand(@event, isTiebreak)
                    : CreateFullMidGameCoinTossCommand(@event),
                CoinTossConfiguration.OnFirstSetAndTiebreakWithMidCoinToss => isMidGame
                    ? CreateMidGameCoinTossCommand(@event)
                    : CreateCoinTossCommand(@event, isTiebreak),
                _ => null
            };
        }

        /// <summary>
        /// Used for mid-game sets under OnFirstSetAndTiebreakWithMidCoinToss. Only the winner is
        /// filled, as GetOppositeTeam of the previous winner, and the choices are left for the
        /// teams to make.
        /// </summary>
        private Command CreateMidGameCoinTossCommand(BaseEventArgs @event)
        {
            if (!_previousCoinTossWinnerTeamId.HasValue)
            {
                throw new ArgumentException("Previous coin toss winner, required for mid game coin toss, is missing.");
            }

            return new AddMidGameCoinTossCommand
            {
                Id = Guid.NewGuid(),
                FixtureId = @event.FixtureId,
                UserId = nameof(CoinTossProcessManager),
                CorrelationId = @event.CorrelationId,
                WinnerTeamId = _previousCoinTossWinnerTeamId.Value.GetOppositeTeam()
            };
        }

        /// <summary>
        /// Used for mid-game sets under OnFirstSetAndTiebreakOnly. It needs the previous winner and
        /// both previous choices, and throws if any one of them is missing.
        /// </summary>
        private Command CreateFullMidGameCoinTossCommand(BaseEventArgs @event)
        {
            if (!_previousCoinTossWinnerTeamId.HasValue || !_previousTeamOneChoice.HasValue || !_previousTeamTwoChoice.HasValue)
            {
                throw new ArgumentException("Previous coin toss values, required for prefilled game coin toss, are missing.");
            }

            // The container receives GetOppositeTeam of the previous winner, then the previous
            // team-two choice followed by the previous team-one choice, the reverse of the order
            // in which they were stored.
            return new AddFullMidGameCoinTossCommand
            {
                Id = Guid.NewGuid(),
                FixtureId = @event.FixtureId,
                UserId = nameof(CoinTossProcessManager),
                CorrelationId = @event.CorrelationId,
                CoinToss = new CoinTossContainer(_previousCoinTossWinnerTeamId.Value.GetOppositeTeam(), _previousTeamTwoChoice.Value, _previousTeamOneChoice.Value)
            };
        }

        /// <summary>
        /// Type is Tiebreak for the tiebreak set and Initial for any other set, including mid-game
        /// sets under OnEverySet.
        /// </summary>
        private static Command CreateCoinTossCommand(BaseEventArgs @event, bool isTiebreak)
        {
            return new AddCoinTossCommand
            {
                Id = Guid.NewGuid(),
                FixtureId = @event.FixtureId,
                UserId = nameof(CoinTossProcessManager),
                CorrelationId = @event.CorrelationId,
                Type = isTiebreak ? CoinTossType.Tiebreak : CoinTossType.Initial
            };
        }
    }
}
