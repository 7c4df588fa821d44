/*
 * Keeps an in-memory log of live-stream actions keyed by Id and hands out clones from every lookup
 * and from enumeration. Add numbers each action through a running counter before storing a clone.
 * Update replaces by Id and reports whether the value changed. Clear empties the log and restarts
 * numbering.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation.Models;
using QuadeTra.LiveStats.Core;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.DataContracts;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation
{
	public class LiveStreamActionLog : IEnumerable<LiveStreamAction>
	{
		private readonly KeyedList<Guid, LiveStreamAction> _actions;

		/// <summary>
		/// Highest action number seen since the last Clear; the next automatic number is one past
		/// it.
		/// </summary>
		private int _lastActionNumber;

		public LiveStreamActionLog()
		{
			_actions = new KeyedList<Guid, LiveStreamAction>();
		}

		public IEnumerator<LiveStreamAction> GetEnumerator()
		{
			return _actions.Select(a => a?.Clone()).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// Returns a clone of the stored instance; SingleOrDefault throws if two actions share a
		/// number.
		/// </summary>
		public LiveStreamAction GetByActionNumber(int actionNumber)
		{
			return _actions
				.SingleOrDefault(m => m.ActionNumber == actionNumber)?.Clone();
		}

		public LiveStreamAction Get(Guid id)
		{
			return _actions[id]?.Clone();
		}

		public bool TryGetValue(Guid id, out LiveStreamAction action)
		{
			action = null;
			if (!_actions.TryGetItem(id, out LiveStreamAction action1))
			{
				return false;
			}

			action = action1?.Clone();
			return true;
		}

		public IEnumerable<LiveStreamAction> GetActions(ActionType[] actionTypes)
		{
			return _actions
				.Where(m => m.ActionType.In(actionTypes))
				.Select(m => m.Clone());
		}

		public void Add(LiveStreamAction action)
		{
			// The number is set on the caller's own object before cloning, so the caller's
			// instance also carries the assigned number.
			SetActionNumber(action);

			_actions[action.Id] = action.Clone();
		}

		public bool Update(LiveStreamAction action)
		{
			LiveStreamAction oldValue = _actions[action.Id];
			_actions[action.Id] = action.Clone();

			// True when the incoming action differs by Equals from the value it replaced, so
			// callers can skip work on an unchanged update.
			return !action.Equals(oldValue);
		}

		public void Clear()
		{
			// Resetting the counter makes numbering start again at 1 after the log is emptied.
			_lastActionNumber = 0;
			_actions.Clear();
		}

		public LiveStreamAction GetLastAction(ActionType actionType, ActionSubtype? actionSubType = null)
		{
			LiveStreamAction action = actionSubType == null 
				? FindLastAction(a => a.ActionType == actionType)
				: FindLastAction(a => a.ActionType == actionType && a.ActionSubtype == actionSubType);

			return action?.Clone();
		}

		private LiveStreamAction FindLastAction(Func<LiveStreamAction, bool> predicate)
		{
			return _actions
				.ReverseEnumerate()
				.FirstOrDefault(predicate);
		}
		/// <summary>
		/// Keeps a preset nonzero number and advances the counter to it when higher, so a later auto
		/// number does not repeat it.
		/// </summary>
		private void SetActionNumber(LiveStreamAction action)
		{
			if (action.ActionNumber != 0)
			{
				_lastActionNumber = Math.Max(_lastActionNumber, action.ActionNumber);
				return;
			}

			// With the counter at 5, an action with number 0 gets 6. A preset 9 then moves the
			// counter to 9, so the next automatic number is 10.
			action.ActionNumber = ++_lastActionNumber;
		}
	}
}
