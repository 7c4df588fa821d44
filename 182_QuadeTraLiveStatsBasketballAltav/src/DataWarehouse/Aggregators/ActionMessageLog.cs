using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.Aggregators
{
    // Keys are always greater than 0
    /// <summary>
    /// Collection of <see cref="ActionMessage"/>s.
    /// Packs every subsequent sub-action which is referenced by it’s <see cref="ActionMessage.PreviousAction"/>
    /// value as linked action and significantly affects action order up in the log.
    /// </summary>
    internal class ActionMessageLog : IEnumerable<ActionMessage>
    {
        /// <summary>
        /// Spacing between consecutive master actions, so an insert or move can take the midpoint
        /// of a gap. Example: masters at 1000 and 2000 let an insert go at 1500.
        /// </summary>
        public const int OrderNumberIncrement = 1_000;

        private int lastActionNumber;

        private readonly KeyedList<int, ActionMessage> actionMessages;

        /// <summary>
        /// Maps domain action id to log key (Id). Several domain ids may point at one key, and
        /// GetDomainId then throws on Single.
        /// </summary>
        private readonly Dictionary<int, int> gameActionDomainIdToDwhId;

        /// <summary>
        /// Used to link linked action with it's master action.
        /// Key is the domain id of the master action.
        /// Value is the set of domain ids of its linked actions.
        /// </summary>
        private readonly Dictionary<int, HashSet<int>> domainActionIdToLinkedActionsIdMap;

        public ActionMessageLog()
        {
            actionMessages = new KeyedList<int, ActionMessage>();
            gameActionDomainIdToDwhId = new Dictionary<int, int>();
            domainActionIdToLinkedActionsIdMap = new Dictionary<int, HashSet<int>>();
        }

        /// <summary>
        /// Reverse lookup by scanning every entry. Throws when no domain id, or more than one, maps
        /// to the message's Id.
        /// </summary>
        public int GetDomainId(ActionMessage message)
        {
            return gameActionDomainIdToDwhId.Single(kv => kv.Value == message.Id).Key;
        }

        /// <summary>
        /// Gets a copy of the message by its ID. If a message is not found, returns null.
        /// </summary>
        public ActionMessage GetByDomainId(int id)
        {
            if (gameActionDomainIdToDwhId.TryGetValue(id, out var dwhId))
            {
                // Reads by log key, so a mapping left for a removed action goes through the
                // KeyedList indexer.
                return actionMessages[dwhId]?.Clone();
            }
            return null;
        }

        /// <summary>
        /// Gets a copy of the <see cref="ActionMessage"/> by it's ID.
        /// Returns null if <see cref="ActionMessage"/> not found
        /// </summary>
        public ActionMessage Get(int id)
        {
            return actionMessages[id]?.Clone();
        }

        /// <summary>
        /// Adds linked <see cref="ActionMessage"/> right after the action it refers to.
        /// </summary>
        /// <param name="message">Action message to add</param>
        /// <param name="domainActionId">Domain action id. Used to delete or edit actions</param>
        /// <param name="parentActionDomainId">Master <see cref="ActionMessage.Id"/>.
        /// Can be retrieved by calling <see cref="ActionMessage.PreviousAction"/> of the child message.</param>
        /// <param name="orderNumberOffset">
        ///     Gets or sets an offset for the order number.
        ///     The default offset is 1.
        /// </param>
        /// <returns>Added <see cref="ActionMessage"/></returns>
        public ActionMessage AddLinked(ActionMessage message, int domainActionId, int parentActionDomainId, int orderNumberOffset = 1)
        {
            if (message.PreviousAction == 0)
            {
                throw new System.InvalidOperationException("Master action messages are not supported.");
            }

            // The parent is found by its log key in PreviousAction, not by parentActionDomainId,
            // which only feeds the linked-action map.
            var lastMessage = actionMessages[message.PreviousAction];

            SetActionId(message);

            // With offset 1 and the parent at 3000, the child gets 3001. A second child at offset
            // 1 also gets 3001, so the caller picks offsets to keep children apart.
            message.OrderNumber = lastMessage.OrderNumber + orderNumberOffset;

            actionMessages.AddAfter(lastMessage.Id, message);
            // After the child is placed next to its parent, it is re-sorted by OrderNumber so
            // earlier children with lower numbers stay in front.
            actionMessages.UpdateItemOrderPosition(message.Id, new ActionMessagesOrderNumberComparer());

            // InsertedUtc is set only when the child does not end up as the newest non-clock
            // entry, that is, when it lands in the past.
            if (actionMessages.ReverseEnumerate()
                    .FirstOrDefault(am => am.ActionType != ActionType.Clock) != message)
            {
                message.InsertedUtc = message.CreatedAt;
            }

            AddActionIdMapping(message.Id, domainActionId);
            AddLinkedActionToMap(parentActionDomainId, domainActionId);

            return message;
        }

        /// <summary>
        /// Edits a linked message. Actions PreviousAction, OrderNumber and ActionType should not change
        /// which means action should not change order in the list and be of different type.
        /// </summary>
        /// <param name="message">Message to edit</param>
        /// <param name="domainActionId">Domain action id. Used to delete or edit actions</param>
        /// <returns>Editied <see cref="ActionMessage"/></returns>
        public ActionMessage EditLinked(ActionMessage message, int domainActionId)
        {
            if (message.PreviousAction == 0)
            {
                throw new System.InvalidOperationException("Master action messages are not supported.");
            }

            SetActionId(message);
            actionMessages[message.Id] = message;
            AddActionIdMapping(message.Id, domainActionId);

            return message;
        }

        /// <summary>
        /// Adds <see cref="ActionMessage"/> to the end of the log
        /// </summary>
        /// <param name="message">Message to add</param>
        /// <param name="domainActionId">Domain action id. Used to delete or edit actions</param>
        /// <param name="edit">Indicates that this is the edited action. Action must appear at the old position</param>
        public ActionMessage Add(ActionMessage message, int? domainActionId, bool edit = false)
        {
            if (message.PreviousAction != 0)
            {
                throw new System.InvalidOperationException("Linked actions are not supported. Use AddLinked method.");
            }

            // A new master goes one increment past the last master, ignoring trailing linked
            // actions. Example: the last master is 5000 and its child 5001, so the new master gets
            // 6000.
            int orderNumber = (GetLastMasterAction()?.OrderNumber ?? 0) + OrderNumberIncrement;

            // if action was edited an old position must be restore in order to keep correct
            // action order preserved
            if (edit && actionMessages.TryGetItem(message.Id, out var oldMessage))
            {
                orderNumber = oldMessage.OrderNumber;
            }

            message.OrderNumber = orderNumber;
            // Administrative actions get an order number but are never stored, given an Id or
            // mapped.
            if (!message.IsAdministrativeAction)
            {
                SetActionId(message);
                actionMessages[message.Id] = message;
                if (domainActionId != null)
                {
                    AddActionIdMapping(message.Id, domainActionId.Value);
                }
            }

            return message;
        }

        /// <summary>
        /// Inserts a <see cref="ActionMessage"/>, recalculates actions order
        /// </summary>
        /// <param name="message">Message to insert</param>
        /// <param name="domainActionId">Domain action id. Used to delete or edit actions</param>
        /// <param name="relativeToDomainActionId">Action Id relative to which target action should be inserted</param>
        /// <param name="relativeOrder">For which to insert target action: relative to which action,
        /// before or after </param>
        public ActionMessage Insert(ActionMessage message, int domainActionId, int relativeToDomainActionId, RelativeOrderDto relativeOrder)
        {
            // linked actions cannot be inserted, only master actions.
            if (message.PreviousAction != 0)
            {
                throw new System.InvalidOperationException("Inserting of linked actions is not supported. Use Add method.");
            }

            // Throws KeyNotFoundException when the relative domain id was never mapped.
            var relativeActionKey = gameActionDomainIdToDwhId[relativeToDomainActionId];
            var relativeAction = actionMessages[relativeActionKey];

            if (relativeAction.PreviousAction != 0)
            {
                throw new System.InvalidOperationException("Inserting after linked actions is not supported. Insert only after master action");
            }

            SetActionId(message);

            if (relativeOrder == RelativeOrderDto.After)
            {
                // Inserting after the last master is a plain append. Add then gives the order
                // number and mapping, so the code below is skipped.
                if (GetLastMasterAction()?.Id == relativeActionKey)
                {
                    return Add(message, domainActionId);
                }

                var relativeNextMasterAction = GetNextMasterAction(relativeActionKey);
                // Midpoint between the anchor and the next master: 2000 and 3000 give 2500.
                // Repeated inserts halve the gap, and once it is 1 the midpoint equals the anchor.
                message.OrderNumber = relativeAction.OrderNumber
                                      + (relativeNextMasterAction.OrderNumber - relativeAction.OrderNumber) / 2;

                // Placed before the next master so it comes after the anchor's linked actions.
                actionMessages.AddBefore(relativeNextMasterAction.Id, message);
            }
            else
            {
                var prevMasterAction = GetPreviousMasterMessage(relativeActionKey);

                if (prevMasterAction == null)
                {
                    // No earlier master means this becomes the first entry at half the anchor's
                    // number, e.g. 1000 gives 500. An anchor at 1 gives 0.
                    message.OrderNumber = relativeAction.OrderNumber / 2;
                    actionMessages.AddFirst(message);
                }
                else
                {
                    // Midpoint of the previous master and the anchor: 1000 and 2000 give 1500.
                    message.OrderNumber = prevMasterAction.OrderNumber
                                          + (relativeAction.OrderNumber - prevMasterAction.OrderNumber) / 2;
                    actionMessages.AddBefore(relativeActionKey, message);
                }
            }

            AddActionIdMapping(message.Id, domainActionId);
            return message;
        }

        /// <summary>
        /// Moves action to be right after the target action.
        /// </summary>
        /// <param name="message">Target action which should be moved</param>
        /// <param name="targetId">Domain id of the action after which moved action should appear</param>
        public ActionMessage[] MoveAfter(ActionMessage message, int targetId)
        {
            if (message.PreviousAction != 0)
            {
                throw new System.InvalidOperationException("Moving linked actions is not supported");
            }

            var targetMessage = GetByDomainId(targetId);
            var nextMasterOffset = GetNextMasterAction(targetMessage.Id);
            // With no following master it goes one increment past the target. Otherwise it takes
            // the midpoint, e.g. 4000 and 5000 give 4500.
            var orderNumber = nextMasterOffset == null
                ? targetMessage.OrderNumber + OrderNumberIncrement
                : (targetMessage.OrderNumber + nextMasterOffset.OrderNumber) / 2;

            // The incoming instance replaces the stored one before its order is changed, so the
            // new OrderNumber applies to the stored entry.
            actionMessages[message.Id] = message;
            message.OrderNumber = orderNumber;
            message.EditedUtc = System.DateTime.Now;
            message.IsSystemEdit = true;
            actionMessages.UpdateItemOrderPosition(message.Id, new ActionMessagesOrderNumberComparer());

            // Linked actions are found by PreviousAction equal to the moved key and cloned, so the
            // caller gets the updated copies.
            var updatedLinkedEntries = actionMessages
                .Where(a => a.PreviousAction == message.Id)
                .Select(a => a.Clone())
                .ToArray();

            if (!updatedLinkedEntries.Any())
            {
                return new[] {message};
            }

            // Children are renumbered one after another after the master: 4501, 4502 and so on,
            // keeping their old relative order.
            var nextOrderNumber = orderNumber;
            foreach (var linkedAction in updatedLinkedEntries)
            {
                nextOrderNumber += 1;
                linkedAction.OrderNumber = nextOrderNumber;

                actionMessages[linkedAction.Id] = linkedAction;
                actionMessages.UpdateItemOrderPosition(linkedAction.Id, new ActionMessagesOrderNumberComparer());
            }

            return new[] {message}.Concat(updatedLinkedEntries).ToArray();
        }

        /// <summary>
        /// Removes an action from the log
        /// </summary>
        public void Remove(int actionId)
        {
            // Removing an unknown key leaves messageToDelete null, and the lookup below then
            // returns a default pair with key 0.
            actionMessages.TryGetItem(actionId, out var messageToDelete);

            actionMessages.Remove(actionId);

            var item = gameActionDomainIdToDwhId.FirstOrDefault(e => e.Value == actionId);
            gameActionDomainIdToDwhId.Remove(item.Key);

            // Only linked actions are removed from their parent's set. Sets keyed by a removed
            // master's domain id stay.
            if (messageToDelete != null && messageToDelete.PreviousAction != 0)
            {
                DeleteLinkedActionIdFromChildMap(item.Key);
            }
        }

        /// <summary>
        /// Clears the log
        /// </summary>
        public void Clear()
        {
            // Resetting the counter restarts key numbering at 1. The linked-action map is
            // cleared as well.
            lastActionNumber = 0;
            actionMessages.Clear();
            gameActionDomainIdToDwhId.Clear();
            domainActionIdToLinkedActionsIdMap.Clear();
        }

        public IEnumerator<ActionMessage> GetEnumerator()
        {
            // Each item is cloned, so callers cannot change stored messages by enumerating.
            return actionMessages.Select(a => a?.Clone()).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return actionMessages.Select(a => a?.Clone()).GetEnumerator();
        }

        /// <summary>
        /// Returns all linked messages for a given master action
        /// </summary>
        public Dictionary<int, ActionMessage> GetLinkedActionMessages(int domainId)
        {
            Dictionary<int, ActionMessage> linkedActionsIds = new Dictionary<int, ActionMessage>();
            if (!domainActionIdToLinkedActionsIdMap.TryGetValue(domainId, out var linkedActionDomainIds))
            {
                return linkedActionsIds;
            }

            foreach (var childActionDoaminId in linkedActionDomainIds)
            {
                // Throws if the same domain id shows up twice. A stale child id maps to null or
                // fails in the lookup.
                linkedActionsIds.Add(childActionDoaminId, GetByDomainId(childActionDoaminId));
            }

            return linkedActionsIds;
        }

        private void AddLinkedActionToMap(int masterActionId, int linkedActionId)
        {
            if (domainActionIdToLinkedActionsIdMap.TryGetValue(masterActionId, out var linkedActions))
            {
                linkedActions.Add(linkedActionId);
                return;
            }
            domainActionIdToLinkedActionsIdMap[masterActionId] = new HashSet<int>() { linkedActionId };
        }

        private void DeleteLinkedActionIdFromChildMap(int domainId)
        {
            // Removes the domain id from every master's set, not only from one parent's.
            foreach (HashSet<int> value in domainActionIdToLinkedActionsIdMap.Values)
            {
                // Make sure all linked actions are removed
                var actionsToDelete = new List<int>();
                foreach (int action in value)
                {
                    if (domainId == action)
                    {
                        actionsToDelete.Add(action);
                    }
                }
                foreach (var actionToDelete in actionsToDelete)
                {
                    value.Remove(actionToDelete);
                }
            }
        }

        /// <summary>
        /// The newest entry with PreviousAction 0. Linked actions never count as the last master.
        /// </summary>
        private ActionMessage GetLastMasterAction()
        {
            return actionMessages.ReverseEnumerate().FirstOrDefault(a => a.PreviousAction == 0)
                ?.Clone();
        }

        /// <summary>
        /// Returns the last action which matches the filter
        /// </summary>
        /// <param name="actionType">
        /// If actionType filter is specified, returns only the action with this particular actionType
        /// </param>
        /// <param name="actionSubType">
        /// If actionSubType filter is specified, returns only the action with this particular subActionType
        /// </param>
        public ActionMessage GetLastAction(ActionType actionType, ActionSubtype? actionSubType = null)
        {
            var action = actionSubType == null
                ? FindLastAction(a => (a.ActionType == actionType))
                : FindLastAction(a => (a.ActionType == actionType) && (a.SubType == actionSubType));

            return action == null ? null : action.Clone();
        }

        private ActionMessage FindLastAction(System.Func<ActionMessage, bool> predicate)
        {
            return actionMessages.ReverseEnumerate().FirstOrDefault(predicate);
        }

        /// <summary>
        /// Gets previous ACTION.PreviousAction==0 message in the list.
        /// </summary>
        /// <param name="key">Key of message from which search is performed</param>
        private ActionMessage GetPreviousMasterMessage(int key)
        {
            // Walks backward past linked actions to the nearest master. Returns null when none
            // comes before.
            while (true)
            {
                var previousAction = actionMessages.Previous(key);

                if (previousAction == null)
                {
                    return null;
                }

                if (previousAction.PreviousAction == 0)
                {
                    return previousAction.Clone();
                }

                key = previousAction.Id;
            }
        }

        public ActionMessage GetNextAction(int key)
        {
            return actionMessages.Next(key)?.Clone();
        }

        /// <summary>
        /// Gets the next <see cref="ActionMessage"/> in the list with <see cref="ActionMessage.PreviousAction"/>==0
        /// based on order number.
        /// </summary>
        /// <param name="key">Key of message from which search is performed</param>
        private ActionMessage GetNextMasterAction(int key)
        {
            // Walks forward past the key's linked actions to the next master. Returns null at the
            // end.
            while (true)
            {
                var nextMessage = actionMessages.Next(key);

                if (nextMessage == null)
                {
                    return null;
                }

                if (nextMessage.PreviousAction == 0)
                {
                    return nextMessage.Clone();
                }

                key = nextMessage.Id;
            }
        }

        #region Util methods

        private void SetActionId(ActionMessage message)
        {
            // Id 0 means not yet assigned. A nonzero Id is kept, which is how edits and moves keep
            // their key.
            if (message.Id == 0)
            {
                // Keys start at 1 and only grow until Clear, so 0 can mark "no parent" in
                // PreviousAction.
                message.Id = ++lastActionNumber;
            }
        }

        private void AddActionIdMapping(int dwhId, int domainId)
        {
            gameActionDomainIdToDwhId[domainId] = dwhId;
        }

        private class ActionMessagesOrderNumberComparer : IComparer<ActionMessage>
        {
            public int Compare(ActionMessage x, ActionMessage y)
            {
                // Reference equality first, so comparing an item with itself is 0 without looking
                // at order numbers.
                if (x == y)
                {
                    return 0;
                }

                if (x == null)
                {
                    return -1;
                }

                if (y == null)
                {
                    return 1;
                }

                // Subtraction is fine because order numbers here stay far from int limits.
                return x.OrderNumber - y.OrderNumber;
            }
        }

        #endregion
    }
}
