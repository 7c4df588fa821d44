/*
 * Holds a game's actions in one ordered log that is looked up by integer id. It answers
 * type-checked lookups, phase queries and position tests, and it can reorder or insert actions
 * relative to others. Failed lookups and wrong types are rethrown as game error codes with
 * formatted resource messages, rather than as raw collection or cast exceptions. Forward queries
 * walk the log in stored order. The backward helpers walk from a given action toward the start, so
 * results built on them come out newest first.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Actions.KickOffs;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Domain.State;
using QuadeTra.LiveStats.Football.Shared;
using static QuadeTra.LiveStats.Football.Domain.Extensions.ErrorCodeExtensions;
using IActionLog = QuadeTra.LiveStats.Football.Shared.IActionLog;

namespace QuadeTra.LiveStats.Football.Domain.Actions
{
    sealed class ActionLog : KeyedList<int, GameAction>, IActionLog
    {
        /// <summary>
        /// A missing id gives false and a null action, but a found action of another type still
        /// makes the cast throw InvalidCastException.
        /// </summary>
        public bool TryGetGameAction<TGameAction>(int gameActionId, out TGameAction action) where TGameAction : GameAction
        {
            if (!TryGetItem(gameActionId, out var act))
            {
                action = default(TGameAction);
                return false;
            }

            action = (TGameAction)act;
            return true;
        }
        
        public GameAction GetGameAction(int gameActionId)
        {
            try
            {
                return this[gameActionId];
            }
            catch (KeyNotFoundException)
            {
                // A missing key surfaces as KeyNotFoundException from the indexer and is mapped to
                // the ActionNotRegistered error code.
                throw ErrorCodes.Game.ActionNotRegistered.Exception(string.Format(Resources.ActionNotRegistered, gameActionId));
            }
        }

        public GameAction[] GetGameActionsInPhaseWithoutPhaseTransitionsUntilAction(Phase phase, int untilAction)
        {
            // Because this walks backward from untilAction, the array is in reverse log order.
            // Phase transition actions are dropped.
            return ReverseEnumerateActionsFrom(untilAction)
                .Where(a => a.OccuredInPhase(phase) && !(a is IPhaseAction))
                .ToArray();
        }

        public GameAction[] GetGameActionsInPhase<TGameAction>(Phase phase) where TGameAction: GameAction
        {
            return this
                .Where(a => a.OccuredInPhase(phase) && a is TGameAction)
                .ToArray();
        }

        public AdjacentActions GetTarget(GameActionRelativePosition position)
        {
            var gameAction = this.GetGameAction<GameAction>(position.GameActionId);

            // Before pairs the action with its predecessor and After pairs it with its successor,
            // so the named action always appears in the pair. Any other order value throws.
            return position.Order switch
            {
                RelativeOrder.Before => new AdjacentActions(Previous(gameAction.Id), gameAction),
                RelativeOrder.After => new AdjacentActions(gameAction, Next(gameAction.Id)),

                _ => throw new ArgumentOutOfRangeException(nameof(position), $"Invalid relative order specified: {position.Order}.")
            };
        }

        public TGameAction GetGameAction<TGameAction>(int gameActionId) where TGameAction : GameAction
        {
            try
            {
                // The not-found mapping happens inside GetGameAction, so only a failed cast is
                // translated here.
                return (TGameAction)GetGameAction(gameActionId);
            }
            catch (InvalidCastException)
            {
                throw ErrorCodes.Game.SpecifiedGameActionIsNotOfRequestedType.Exception(string.Format(Resources.SpecifiedGameActionIsNotOfRequestedType, gameActionId, typeof(TGameAction).FullName));
            }
        }

        public TActionAs GetGameActionAs<TActionAs>(int gameActionId) where TActionAs : class
        {
            try
            {
                // A type mismatch is raised as InvalidCastException so that the first catch maps
                // it like a failed cast.
                return this[gameActionId] is TActionAs action ? action : throw new InvalidCastException();
            }
            catch (InvalidCastException)
            {
                throw ErrorCodes.Game.SpecifiedGameActionIsNotOfRequestedType.Exception(string.Format(Resources.SpecifiedGameActionIsNotOfRequestedType, gameActionId, nameof(TActionAs)));
            }                                                                                           
            catch (KeyNotFoundException)
            {
                throw ErrorCodes.Game.ActionNotRegistered.Exception(string.Format(Resources.ActionNotRegistered, gameActionId));
            }
        }

        public void MoveGameActionAfter(int gameActionIdToMove, int? gameActionIdToMoveAfter)
        {
            // Moving an action after itself would remove its own anchor, so that case returns
            // unchanged.
            if (gameActionIdToMove == gameActionIdToMoveAfter)
            {
                return;
            }

            var action = GetGameAction<GameAction>(gameActionIdToMove);
            // The action is removed before it is reinserted, so the log never holds two entries
            // with the same id.
            Remove(gameActionIdToMove);
            
            if (gameActionIdToMoveAfter.HasValue)
            {
                AddAfter(gameActionIdToMoveAfter.Value, action);
                return;
            }
            
            // A null anchor means the action moves to the front of the log.
            AddFirst(action);
        }

        public void InsertGameAction(int targetId, RelativeOrder order, GameAction gameAction)
        {
            var target = this[targetId];
            
            // Any order other than After is treated as Before.
            if (order == RelativeOrder.After)
            {
                // Inserting after X is done as inserting before X's successor. For [A, B],
                // inserting after A goes before B, and inserting after B finds no successor and
                // appends.
                target = Next(targetId);

                if (target == null)
                {
                    // we can add last
                    Add(gameAction);
                    return;
                }
            }

            AddBefore(target.Id, gameAction);
        }

        public bool IsActionInPhaseBreak(GameAction action)
        {
            var phaseActionFromGameAction = GetFirstPhaseActionFromGameAction(action);
            // The action counts as in a break when the nearest phase action walking back from it
            // is an end, confirm or setup action.
            return phaseActionFromGameAction is PhaseEndAction or PhaseConfirmAction or PhaseSetupAction;
        }

        public IPhaseAction GetFirstPhaseActionFromGameAction(GameAction action)
        {
            // First throws if no IPhaseAction is found on the way back to the start of the log.
            return ReverseEnumerateFrom(action.Id).OfType<IPhaseAction>().First();
        }

        public bool IsActionBeforeGameStart(GameAction gameAction)
        {
            // Scans forward and decides on whichever comes first, a GameStart or the given action.
            // For [A, GameStart, B], A gives true and B gives false, and a GameStart action itself
            // gives false.
            foreach (var action in this)
            {
                if (action is GameStart)
                {
                    return false;
                }
                if (action.Id == gameAction.Id)
                {
                    return true;
                }
            }
            // An action not found before any GameStart, including when the log has no GameStart,
            // counts as before the start.
            return true;
        }

        public IEnumerable<int> ReverseEnumerateActionIdsFrom(int actionId)
        {
            return ReverseEnumerateFrom(actionId).Select(a => a.Id);
        }

        public IEnumerable<GameAction> ReverseEnumerateActionsFrom(int actionId)
        {
            return ReverseEnumerateFrom(actionId);
        }

        public IEnumerable<int> EnumerateActionIds()
        {
            return this.Select(a => a.Id);
        }

        public IEnumerable<int> EnumerateActionIdsFrom(int actionId)
        {
            return EnumerateFrom(actionId).Select(a => a.Id);
        }
    }
}
