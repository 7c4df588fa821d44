using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.PlayByPlay.Model.GameActions;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.PlayByPlay
{
	/// <summary>
	/// A KeyedList that contains additional capabilities for mapping GameActions by Id as well
	/// </summary>
	internal class GameActionCollection : KeyedList<int, GameAction>
	{
		/// <inheritdoc />
		public void Add(GameAction gameAction)
		{
			AddToMap(gameAction);

			// Actions with a parent are only mapped by Id and are never placed in the ordered
			// list.
			if (gameAction.GetParent() == null)
			{
				base.Add(gameAction);
			}
		}

		readonly Dictionary<int, GameAction> idMap = new Dictionary<int, GameAction>();

		private void AddToMap(GameAction gameAction)
		{
			// Dictionary.Add throws if an action with the same Id is already mapped.
			idMap.Add(gameAction.Id, gameAction);
		}

		/// <summary>
		/// Gets the <see cref="GameAction"/> with the specified Id from internal map. It is faster than from a regular listing.
		/// </summary>
		public GameAction this[int gameActionId]
		{
			get
			{
				return idMap[gameActionId];
			}
		}

		public bool TryGetItem(int id, out GameAction gameAction)
		{
			return idMap.TryGetValue(id, out gameAction);
		}

		public void MoveGameActions(int[] actionIds, int initialTargetId)
		{
			int targetId = initialTargetId;
			foreach (var actionId in actionIds)
			{
				// Each action is removed and then re-added after the previous one, so the group
				// keeps its order and stays together. For ids {5, 6} with target 2, 5 goes after 2
				// and 6 after 5. Removing first also clears the id map entry, so re-adding does
				// not fail on a duplicate Id.
				var gameAction = base[actionId];
				Remove(actionId);
				AddAfter(targetId, gameAction);
				targetId = actionId;
			}
		}

		/// <inheritdoc />
		public new void Clear()
		{
			base.Clear();
			idMap.Clear();
		}

		/// <summary>
		/// Add a new item after another item
		/// </summary>
		public void AddAfter(int targetId, GameAction gameAction)
		{
			AddToMap(gameAction);
			base.AddAfter(targetId, gameAction);
		}

		/// <summary>
		/// Add a new item before another item
		/// </summary>
		public void AddBefore(int targetId, GameAction gameAction)
		{
			AddToMap(gameAction);
			base.AddBefore(targetId, gameAction);
		}

		public new void Remove(int key)
		{
			idMap.Remove(key);
			base.Remove(key);
		}
	}
}
