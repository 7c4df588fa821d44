/*
 * Keeps game actions both in the base keyed list's order and in idMap by Id. Add lists only
 * actions without a parent but maps every action, so lookups by Id also find child actions.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay
{
    using System.Collections.Generic;
    using Core;
    using Model.GameActions;

    internal class GameActionCollection : KeyedList<int, GameAction>
    {
        private readonly Dictionary<int, GameAction> idMap = new Dictionary<int, GameAction>();

        public void Add(GameAction gameAction)
        {
            AddToMap(gameAction);
            if (gameAction.GetParent() == null)
                base.Add(gameAction);
        }

        private void AddToMap(GameAction gameAction)
        {
            // Dictionary.Add throws on a duplicate Id, and because it runs first, the list is left
            // untouched.
            idMap.Add(gameAction.Id, gameAction);
        }
        
        public GameAction this[int gameActionId] => idMap[gameActionId];

        public bool TryGetItem(int id, out GameAction gameAction)
        {
            return idMap.TryGetValue(id, out gameAction);
        }

        public void MoveGameActions(int[] actionIds, int initialTargetId)
        {
            int targetId = initialTargetId;
            // Each moved action becomes the next target, so ids [5, 6] with target 2 end up
            // ordered 2, 5, 6. Remove followed by AddAfter drops and then re-adds the map entry.
            foreach (int actionId in actionIds)
            {
                GameAction action = base[actionId];
                Remove(actionId);
                AddAfter(targetId, action);
                targetId = actionId;
            }
        }

        public void Clear()
        {
            base.Clear();
            idMap.Clear();
        }

        public void AddAfter(int targetId, GameAction gameAction)
        {
            AddToMap(gameAction);
            base.AddAfter(targetId, gameAction);
        }

        public void AddBefore(int targetId, GameAction gameAction)
        {
            AddToMap(gameAction);
            base.AddBefore(targetId, gameAction);
        }

        public void Remove(int key)
        {
            idMap.Remove(key);
            base.Remove(key);
        }
    }
}
