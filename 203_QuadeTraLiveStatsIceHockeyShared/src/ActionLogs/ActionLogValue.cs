/*
 * Holds one fixture's action log: an ordered, id-keyed list of game actions, the periods they
 * belong to and the ids last counted as flagged. Add methods place an action in the list and give
 * it an integer order number spaced between its neighbours. They also stamp its elapsed game clock
 * from the current Ruleset and bump a running action counter. Update methods run the caller's
 * change and then recompute that elapsed clock. Initialize empties everything and runs both from
 * the constructor and when rebootstrapping starts, so events can be replayed into a clean log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Extensions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs
{
    public class ActionLogValue : AggregatedValueBase
    {
        #region Constants
        /// <summary>
        /// Gap left between order numbers when appending. A log whose last action has 300000 gives
        /// the next appended action 400000, and inserts take midpoints inside these gaps.
        /// </summary>
        private const int OrderNumberValue = 100000;
        #endregion

        #region Fields
        private readonly KeyedList<Guid, IGameAction> actions = new KeyedList<Guid, IGameAction>();
        private readonly Dictionary<Guid, Period> periods = new Dictionary<Guid, Period>();
        /// <summary>
        /// Filled by HandleActionLogHasFlaggedActionsChanged. Only its count is read afterwards, to
        /// tell whether the flagged state changed.
        /// </summary>
        private readonly List<Guid> flaggedActionIds = new List<Guid>();
        #endregion

        #region Constructors

        public ActionLogValue(string fixtureId)
        {
            this.FixtureId = fixtureId;
            Initialize();
        }

        #endregion

        #region Properties

        public int NextActionNumber => CurrentActionNumber + 1;
        public int CurrentPeriodSequenceNumber { get; set; }
        public int CurrentPeriodNumber { get; set; }
        public Guid CurrentPeriodId { get; set; }
        public PeriodType PeriodType { get; set; }
        public TeamId CurrentLeftTeamId { get; private set; }
        public TeamId? AwayTeam { get; set; }

        internal Ruleset Ruleset { get; private set; }
        

        /// <summary>
        /// Only the add methods increment it and only Initialize resets it. Removing an action
        /// therefore does not free its number for reuse before the next reset.
        /// </summary>
        private int CurrentActionNumber { get; set; }

        #endregion

        public override void StartRebootstrapping()
        {
            base.StartRebootstrapping();
            // Runs after the base call and empties log, periods and counter. AwayTeam is not
            // cleared, so the left team resets to whatever away team was already set.
            Initialize();
        }

        private void Initialize()
        {
            this.periods.Clear();
            this.actions.Clear();
            this.flaggedActionIds.Clear();
            this.CurrentPeriodSequenceNumber = 0;
            this.CurrentPeriodNumber = 0;
            this.CurrentPeriodId = default;
            this.PeriodType = default;
            this.CurrentActionNumber = 0;
            this.Ruleset = new Ruleset();
            // Falls back to the TeamId default when AwayTeam is null.
            this.CurrentLeftTeamId = AwayTeam.GetValueOrDefault();
        }

        internal void UpdateRuleset(Ruleset ruleset)
        {
            // Only elapsed clocks calculated from now on use the new lengths. Actions already in
            // the log keep their old values until they are next updated.
            this.Ruleset = ruleset;
        }

        internal T[] GetGameActions<T>() where T : IGameAction
        {
            // Returns an array copy, so later adds or removes do not disturb a caller iterating
            // the result.
            return this.actions.OfType<T>().ToArray();
        }

        internal IGameAction[] GetGameActions()
        {
            return this.actions.ToArray();
        }

        #region Add, Update, Remove Periods

        public void AddPeriod(Guid periodId, int periodSequenceNumber, int periodNumber, PeriodType periodType)
        {
            // Dictionary.Add throws ArgumentException if this period id was already added.
            this.periods.Add(periodId, new Period(periodId, periodSequenceNumber, periodNumber, periodType));
        }

        public Period GetPeriod(Guid periodId)
        {
            return this.periods[periodId];
        }

        #endregion

        #region Add, Update, Remove GameActions

        public IGameAction GetGameAction(Guid id)
        {
            return this.actions[id];
        }

        public bool GameActionExists(Guid id)
        {
            return this.actions.Contains(id);
        }

        public T GetPreviousGameAction<T>(Guid id) where T : IGameAction
        {
            return (T)this.actions.Previous(id);
        }

        public T GetGameAction<T>(Guid id) where T : IGameAction
        {
            // Throws InvalidOperationException when no action of type T has this id.
            // GetGameActionOrDefault returns default instead.
            return this.actions.OfType<T>().First(x => x.Id == id);
        }

        public T GetNextGameAction<T>(Guid id) where T : IGameAction
        {
            return (T)this.actions.Next(id);
        }

        public T GetGameActionOrDefault<T>(Guid id) where T : IGameAction
        {
            return this.actions.OfType<T>().FirstOrDefault(x => x.Id == id);
        }

        public T AddFirstGameAction<T>(T gameAction) where T : IGameAction
        {
            Guard.ArgumentNotNull(gameAction, nameof(gameAction));

            // With the current first action at 100000 this gives (0 + 100000) / 2 = 50000. With no
            // first action it falls back to 0 + 100000.
            gameAction.OrderNumber = GetOrderNumber(null, this.actions.First);
            gameAction.GameClockElapsed = GetGameClockElapsed(gameAction.GameClock, gameAction.PeriodType);
            this.actions.AddFirst(gameAction);
            this.CurrentActionNumber++;

            return gameAction;
        }

        public T AddGameAction<T>(T gameAction) where T : IGameAction
        {
            Guard.ArgumentNotNull(gameAction, nameof(gameAction));

            // Appending after a last action numbered 300000 yields 400000.
            gameAction.OrderNumber = GetOrderNumber(this.actions.Last, null);
            gameAction.GameClockElapsed = GetGameClockElapsed(gameAction.GameClock, gameAction.PeriodType);
            this.actions.Add(gameAction);
            this.CurrentActionNumber++;

            return gameAction;
        }

        public T AddGameActionAfter<T>(Guid previousActionId, T gameAction) where T : IGameAction
        {
            Guard.ArgumentNotNull(gameAction, nameof(gameAction));

            var previousAction = GetGameAction(previousActionId);
            // When the previous action is the last one, the null next action makes GetOrderNumber
            // add the full gap instead of averaging.
            var nextAction = this.actions.Next(previousActionId);

            // Neighbours 100000 and 200000 give 150000. Integer division rounds down, so 100000
            // and 100003 give 100001.
            gameAction.OrderNumber = GetOrderNumber(previousAction, nextAction);
            gameAction.GameClockElapsed = GetGameClockElapsed(gameAction.GameClock, gameAction.PeriodType);
            this.actions.AddAfter(previousActionId, gameAction);
            this.CurrentActionNumber++;

            return gameAction;
        }

        public T AddGameActionBefore<T>(Guid beforeActionId, T gameAction) where T : IGameAction
        {
            Guard.ArgumentNotNull(gameAction, nameof(gameAction));

            // Null when inserting before the first action, which then gets half of the first
            // action's order number.
            var previousAction = this.actions.Previous(beforeActionId);
            var nextAction = GetGameAction(beforeActionId);

            gameAction.OrderNumber = GetOrderNumber(previousAction, nextAction);
            gameAction.GameClockElapsed = GetGameClockElapsed(gameAction.GameClock, gameAction.PeriodType);
            this.actions.AddBefore(beforeActionId, gameAction);
            this.CurrentActionNumber++;

            return gameAction;
        }

        public T InsertGameAction<T>(GameActionRelativePosition actionRelativePosition, T gameAction, out Guid? previousActionId)
            where T : IGameAction
        {
            T newAction;
            if (actionRelativePosition == null)
            {
                newAction = AddGameAction(gameAction);
            }
            else
            {
                // Any Order other than Before is treated as After.
                newAction = actionRelativePosition.Order == RelativeOrder.Before
                    ? AddGameActionBefore(actionRelativePosition.GameActionId, gameAction)
                    : AddGameActionAfter(actionRelativePosition.GameActionId, gameAction);
            }

            // Read back from the list after insertion, so it names the actual neighbour whichever
            // branch ran.
            var previousAction = this.actions.Previous(newAction.Id);
            previousActionId = previousAction?.Id;
            return newAction;
        }

        public void RemoveGameAction(Guid gameActionId)
        {
            // Leaves CurrentActionNumber and the surviving order numbers unchanged; the gap around
            // the removed action simply widens.
            this.actions.Remove(gameActionId);
        }

        public T UpdateGameAction<T>(Guid id, Action<T> update) where T : IGameAction
        {
            Guard.ArgumentNotNull(update, nameof(update));

            var gameAction = GetGameAction<T>(id);
            update(gameAction);
            // Recomputed after the update because the lambda may have changed GameClock or
            // PeriodType.
            gameAction.GameClockElapsed = GetGameClockElapsed(gameAction.GameClock, gameAction.PeriodType);
            return gameAction;
        }

        public IGameAction[] UpdateGameActions(Action<IGameAction> update)
        {
            return UpdateGameActions<IGameAction>(update);
        }

        public T[] UpdateGameActions<T>(Action<T> update) where T : class, IGameAction
        {
            Guard.ArgumentNotNull(update, nameof(update));
            // The targets are copied to an array before any update runs, so the set being updated
            // stays fixed.
            var actionsToUpdate = GetGameActions<T>().ToArray();
            return UpdateGameActions(actionsToUpdate, update);
        }

        public IGameAction[] UpdateGameActions(Func<IGameAction, bool> filter, Action<IGameAction> update)
        {
            return UpdateGameActions<IGameAction>(filter, update);
        }

        public T[] UpdateGameActions<T>(Func<T, bool> filter, Action<T> update) where T : class, IGameAction
        {
            Guard.ArgumentNotNull(update, nameof(update));
            // Only update is guarded. A null filter makes Where throw ArgumentNullException.
            var actionsToUpdate = GetGameActions<T>().Where(filter).ToArray();
            return UpdateGameActions(actionsToUpdate, update);
        }

        private T[] UpdateGameActions<T>(T[] actionsToUpdate, Action<T> update) where T : class, IGameAction
        {
            foreach (var action in actionsToUpdate)
            {
                update(action);
                action.GameClockElapsed = GetGameClockElapsed(action.GameClock, action.PeriodType);
            }

            return actionsToUpdate;
        }

        private int GetOrderNumber(IGameAction afterGameAction, IGameAction beforeGameAction)
        {
            var afterOrderNumber = afterGameAction != null ? afterGameAction.OrderNumber : 0;
            var beforeOrderNumber = beforeGameAction != null ? beforeGameAction.OrderNumber : 0;

            // A positive next order number selects the midpoint. A missing or zero next falls back
            // to adding the full gap after the previous action.
            return beforeOrderNumber > 0
                ? (afterOrderNumber + beforeOrderNumber) / 2
                : afterOrderNumber + OrderNumberValue;
        }

        private TimeSpan GetGameClockElapsed(TimeSpan gameClock, PeriodType periodType)
        {
            // Shootout actions get zero elapsed time. Other periods convert the clock using the
            // ruleset's period length, or its overtime length when the period is overtime.
            return periodType != PeriodType.Shootout
                ? gameClock.ToElapsedGameClock(periodType == PeriodType.Overtime, Ruleset.PeriodLengthMinutes, Ruleset.OvertimeLengthMinutes)
                : TimeSpan.Zero;
        }

        public bool HandleActionLogHasFlaggedActionsChanged(out bool status)
        {
            // Compares the previous state with a full recount. For example, 0 flagged before and 2
            // now sets status true and returns true; 2 before and 3 now returns false.
            var orgStatus = flaggedActionIds.Count > 0;
            flaggedActionIds.Clear();
            // An action counts as flagged when it carries any flag or its workflow is not
            // finished.
            flaggedActionIds.AddRange(actions.OfType<IFlaggableGameAction>().Where(x => x.Flags.Count > 0 || !x.IsWorkflowFinished).Select(x => x.Id));

            status = flaggedActionIds.Count > 0;

            return orgStatus != status;
        }
        #endregion

        public void UpdateLeftTeam(TeamId leftTeamId)
        {
            if (CurrentLeftTeamId != leftTeamId)
            {
                CurrentLeftTeamId = leftTeamId;
            }
        }
    }
}
