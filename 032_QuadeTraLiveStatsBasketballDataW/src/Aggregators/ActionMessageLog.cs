/*
 * Keeps the ordered log of basketball action messages, giving each message a local Id and a
 * sortable OrderNumber, and maps domain action ids to those local Ids. Master actions have
 * PreviousActionId 0 and are appended OrderNumberIncrement apart. Linked actions sit just after
 * the message that their PreviousActionId names. Insert and MoveAfter place masters at the integer
 * midpoint between neighbouring masters. The keyed list, the domain-to-local map and the
 * master-to-linked map are shared state that the mutating methods keep in step, and Clear resets
 * all three along with the Id counter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.Aggregators
{
    internal class ActionMessageLog : IEnumerable<ActionMessage>
    {
        private readonly TimeProvider _timeProvider;
        /// <summary>
        /// Gap between consecutive appended masters, which leaves room for midpoints from later
        /// inserts and moves, e.g. 1000, 2000, 3000.
        /// </summary>
        public const int OrderNumberIncrement = 1000;

        /// <summary>
        /// Last local Id handed out by SetActionId; Ids start at 1 and only grow until Clear.
        /// </summary>
        private int _lastActionNumber;
        /// <summary>
        /// Messages keyed by local Id, kept in the order that AddAfter, AddBefore, AddFirst and
        /// UpdateItemOrderPosition arrange.
        /// </summary>
        private readonly KeyedList<int, ActionMessage> _actionMessages = new();
        /// <summary>
        /// Maps a domain action id to a local Id; the reverse lookups in GetDomainId and Remove
        /// scan the values.
        /// </summary>
        private readonly Dictionary<int, int> _gameActionDomainIdToDwhId = [];
        /// <summary>
        /// Maps the domain id of a master to the domain ids of its linked actions; AddLinked fills
        /// it and Remove prunes it.
        /// </summary>
        private readonly Dictionary<int, HashSet<int>> _domainActionIdToLinkedActionsIdMap = [];

        public ActionMessageLog(TimeProvider timeProvider)
        {
            _timeProvider = timeProvider;
        }

        public int GetDomainId(ActionMessage message)
        {
            // Reverse lookup over the map values; Single throws when no domain id, or more than
            // one, points at this message's Id.
            return _gameActionDomainIdToDwhId.Single(kv => kv.Value == message.Id).Key;
        }

        public ActionMessage GetByDomainId(int id)
        {
            // An unknown domain id gives null rather than an exception.
            return _gameActionDomainIdToDwhId.TryGetValue(id, out var actionId) ? _actionMessages[actionId]?.Clone() : null;
        }

        public ActionMessage Get(int id)
        {
            return _actionMessages[id]?.Clone();
        }

        /// <summary>
        /// Places a linked action after its master; orderNumberOffset keeps several linked actions
        /// of one master apart, e.g. a master at 2000 with offset 2 gives 2002.
        /// </summary>
        public ActionMessage AddLinked(ActionMessage message, int domainActionId, int parentActionDomainId, int orderNumberOffset = 1)
        {
            if (message.PreviousActionId == 0)
            {
                throw new InvalidOperationException("Master action messages are not supported.");
            }

            // PreviousActionId is read as a local Id, so the master must already be in the log.
            var lastMasterMessage = _actionMessages[message.PreviousActionId];
            SetActionId(message);
            message.OrderNumber = lastMasterMessage.OrderNumber + orderNumberOffset;
            _actionMessages.AddAfter(lastMasterMessage.Id, message);
            // The message is first put right after the master, then repositioned by OrderNumber so
            // that its offset decides its place among the master's other linked actions.
            _actionMessages.UpdateItemOrderPosition(message.Id, new ActionMessagesOrderNumberComparer());

            // If, after positioning, the message is not the newest non-Clock entry, InsertedUtc
            // takes the value of CreatedAt.
            if (_actionMessages.ReverseEnumerate().FirstOrDefault(am => am.ActionType != ActionType.Clock) != message)
            {
                message.InsertedUtc = message.CreatedAt;
            }

            AddActionIdMapping(message.Id, domainActionId);
            AddLinkedActionToMap(parentActionDomainId, domainActionId);
            return message;
        }

        /// <summary>
        /// Replaces a linked action by local Id without moving it or touching the master-to-linked
        /// map; a message with Id 0 first gets a fresh Id.
        /// </summary>
        public ActionMessage EditLinked(ActionMessage message, int domainActionId)
        {
            if (message.PreviousActionId == 0)
            {
                throw new InvalidOperationException("Master action messages are not supported.");
            }

            SetActionId(message);
            _actionMessages[message.Id] = message;
            AddActionIdMapping(message.Id, domainActionId);            

            return message;
        }

        /// <summary>
        /// Appends a master one increment past the last master, e.g. a last master at 3000 gives
        /// 4000, and an empty log gives 1000.
        /// </summary>
        public ActionMessage Add(ActionMessage message, int? domainActionId, bool edit = false)
        {
            if (message.PreviousActionId != 0)
            {
                throw new InvalidOperationException("Linked actions are not supported. Use AddLinked method.");
            }

            // Save order number if message already exists on edit
            var orderNumber = (GetLastMasterAction()?.OrderNumber ?? 0) + OrderNumberIncrement;
            // On edit, an existing entry keeps its OrderNumber, so replacing it does not send it
            // to the end.
            if (edit && _actionMessages.TryGetItem(message.Id, out var currentMessage))
            {
                orderNumber = currentMessage.OrderNumber;
            }

            message.OrderNumber = orderNumber;

            // Administrative actions get an OrderNumber but no Id, and they are neither stored nor
            // mapped.
            if (!message.IsAdministrativeAction)
            {
                SetActionId(message);
                _actionMessages[message.Id] = message;
                if (domainActionId.HasValue)
                {
                    AddActionIdMapping(message.Id, domainActionId.Value);
                }
            }

            return message;
        }

        /// <summary>
        /// Places a master before or after another master found by domain id; linked actions are
        /// skipped when looking for neighbours.
        /// </summary>
        public ActionMessage Insert(ActionMessage message, int domainActionId, int relativeToDomainActionId, RelativeOrderDto relativeOrder)
        {
            if (message.PreviousActionId != 0)
            {
                throw new InvalidOperationException("Inserting of linked actions is not supported. Use Add method.");
            }

            // The dictionary indexer throws KeyNotFoundException for an unknown reference domain
            // id.
            var relativeToId = _gameActionDomainIdToDwhId[relativeToDomainActionId];
            var relativeMessage = _actionMessages[relativeToId];
            if (relativeMessage.PreviousActionId != 0)
            {
                throw new InvalidOperationException("Inserting after linked actions is not supported. Insert only after master action");
            }

            // The Id is set before the Add shortcut, and Add's own SetActionId then leaves it
            // unchanged.
            SetActionId(message);
            if (relativeOrder == RelativeOrderDto.After)
            {
                if (relativeToId == GetLastMasterAction()?.Id)
                {
                    // Inserting after the last master is an append: Add assigns last OrderNumber
                    // plus OrderNumberIncrement and stores the mapping.
                    return Add(message, domainActionId);
                }

                var nextMessage = GetNextMasterAction(relativeToId);
                // E.g. a reference at 3000 and the next master at 4000 give 3500; adding before
                // the next master puts the message after the reference's linked actions.
                message.OrderNumber = relativeMessage.OrderNumber + (nextMessage.OrderNumber - relativeMessage.OrderNumber) / 2;
                _actionMessages.AddBefore(nextMessage.Id, message);
            }
            else
            {
                var prevMessage = GetPreviousMasterMessage(relativeToId);
                if (prevMessage == null)
                {
                    // With no earlier master, the reference number is halved, e.g. 1000 gives 500,
                    // and the message goes to the front.
                    message.OrderNumber = relativeMessage.OrderNumber / 2;
                    _actionMessages.AddFirst(message);
                }
                else
                {
                    // E.g. the previous master at 2000 and the reference at 3000 give 2500; adding
                    // before the reference keeps the previous master's linked actions ahead of it.
                    message.OrderNumber = prevMessage.OrderNumber + (relativeMessage.OrderNumber - prevMessage.OrderNumber) / 2;
                    _actionMessages.AddBefore(relativeToId, message);
                }
            }

            AddActionIdMapping(message.Id, domainActionId);
            return message;
        }

        /// <summary>
        /// Moves a master after another master and renumbers its linked children right behind it;
        /// it returns the moved message followed by those children.
        /// </summary>
        public ActionMessage[] MoveAfter(ActionMessage message, int targetId)
        {
            if (message.PreviousActionId != 0)
            {
                throw new InvalidOperationException("Moving linked actions is not supported");
            }

            // targetId is a domain id, resolved through the map.
            var targetMessage = GetByDomainId(targetId);
            
            var nextMessage = GetNextMasterAction(targetMessage.Id);
            // E.g. a target at 2000 and the next master at 3000 give 2500; if the target is the
            // last master, 3000 is used instead.
            var orderNumber = nextMessage == null
                ? targetMessage.OrderNumber + OrderNumberIncrement
                : (targetMessage.OrderNumber + nextMessage.OrderNumber) / 2;

            _actionMessages[message.Id] = message;
            message.OrderNumber = orderNumber;
            // Stamped as a system edit at the provider's current UTC time.
            message.EditedUtc = _timeProvider.UtcNow();
            message.IsSystemEdit = true;
            _actionMessages.UpdateItemOrderPosition(message.Id, new ActionMessagesOrderNumberComparer());

            // Children are the entries whose PreviousActionId equals the moved message's local Id,
            // taken in their current list order.
            var childMessages = _actionMessages
                .Where(a => a.PreviousActionId == message.Id)
                .Select(a => a.Clone())
                .ToArray();

            if (!childMessages.Any())
            {
                return [message];
            }

            // Children follow at +1, +2 and so on, e.g. 2501 and 2502 after 2500.
            var childrenOrderNumber = orderNumber;
            foreach (var childMessage in childMessages)
            {
                childrenOrderNumber++;
                childMessage.OrderNumber = childrenOrderNumber;
                _actionMessages[childMessage.Id] = childMessage;
                _actionMessages.UpdateItemOrderPosition(childMessage.Id, new ActionMessagesOrderNumberComparer());
            }

            var result = new[] { message }.Concat(childMessages);
            return result.ToArray();
        }

        public void Remove(int actionId)
        {
            // Fetched before removal because its PreviousActionId decides afterwards whether the
            // linked-action map needs pruning.
            _actionMessages.TryGetItem(actionId, out var actionMessage);
            _actionMessages.Remove(actionId);
            var domainActionId = _gameActionDomainIdToDwhId.FirstOrDefault(e => e.Value == actionId);
            _gameActionDomainIdToDwhId.Remove(domainActionId.Key);
            
            if (actionMessage != null && actionMessage.PreviousActionId != 0)
            {
                DeleteLinkedActionIdFromChildMap(domainActionId.Key);
            }
        }

        public void Clear()
        {
            _lastActionNumber = 0;
            _actionMessages.Clear();
            _gameActionDomainIdToDwhId.Clear();
            _domainActionIdToLinkedActionsIdMap.Clear();
        }

        public IEnumerator<ActionMessage> GetEnumerator()
        {
            return _actionMessages.Select(a => a?.Clone()).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _actionMessages.Select(a => a?.Clone()).GetEnumerator();
        }

        /// <summary>
        /// Keys are linked domain ids, and a value is null when that id no longer maps to a
        /// message; a master with no entry gives an empty dictionary.
        /// </summary>
        public Dictionary<int, ActionMessage> GetLinkedActionMessages(int domainId)
        {
            var result = new Dictionary<int, ActionMessage>();
            if (!_domainActionIdToLinkedActionsIdMap.TryGetValue(domainId, out var linkedActionIds))
            {
                return result;
            }

            foreach (var linkedActionId in linkedActionIds)
            {
                result.Add(linkedActionId, GetByDomainId(linkedActionId));
            }

            return result;
        }

        private void AddLinkedActionToMap(int masterActionId, int linkedActionId)
        {
            if (_domainActionIdToLinkedActionsIdMap.TryGetValue(masterActionId, out var linkedActionsIds))
            {
                linkedActionsIds.Add(linkedActionId);
            }
            else
            {
                _domainActionIdToLinkedActionsIdMap[masterActionId] = [linkedActionId];
            }
        }
        
        private void DeleteLinkedActionIdFromChildMap(int domainId)
        {
            foreach (var actionIds in _domainActionIdToLinkedActionsIdMap.Values)
            {
                // Matches are collected first because a HashSet cannot be modified while it is
                // being enumerated.
                var deleteActionIds = new List<int>();
                foreach (var actionId in actionIds)
                {
                    if (domainId == actionId)
                    {
                        deleteActionIds.Add(actionId);
                    }
                }

                foreach (var deleteActionId in deleteActionIds)
                {
                    actionIds.Remove(deleteActionId);
                }
            }
        }

        /// <summary>
        /// Newest entry with PreviousActionId 0, or null when the log holds no master.
        /// </summary>
        private ActionMessage GetLastMasterAction()
        {
            return _actionMessages.ReverseEnumerate().FirstOrDefault(a => a.PreviousActionId == 0)?.Clone();
        }

        public ActionMessage GetLastAction(ActionType actionType, ActionSubtype? actionSubType = null)
        {
            // Scans from the end; when no subtype is given, any subtype matches.
            var action = actionSubType == null 
                ? FindLastAction(a => a.ActionType == actionType) 
                : FindLastAction(a => a.ActionType == actionType && a.SubType == actionSubType);

            return action?.Clone();
        }

        private ActionMessage FindLastAction(Func<ActionMessage, bool> predicate)
        {
            return _actionMessages.ReverseEnumerate().FirstOrDefault(predicate);
        }

        private ActionMessage GetPreviousMasterMessage(int key)
        {
            // Walks backwards past linked actions until it reaches a master or the start of the
            // list.
            while (true)
            {
                var prev = _actionMessages.Previous(key);
                if (prev == null) return null;
                if (prev.PreviousActionId == 0) return prev.Clone();
                key = prev.Id;
            }
        }

        public ActionMessage GetNextAction(int key)
        {
            return _actionMessages.Next(key)?.Clone();
        }
        
        private ActionMessage GetNextMasterAction(int key)
        {
            // Walks forwards past linked actions until it reaches a master or the end of the list.
            while (true)
            {
                var next = _actionMessages.Next(key);
                if (next == null) return null;
                if (next.PreviousActionId == 0) return next.Clone();
                key = next.Id;
            }
        }

        private void SetActionId(ActionMessage message)
        {
            // Only a zero Id is replaced, so a message that already carries an Id keeps it.
            if (message.Id == 0)
            {
                message.Id = ++_lastActionNumber;
            }
        }

        private void AddActionIdMapping(int dwhId, int domainId)
        {
            // Overwrites any earlier mapping for the same domain id.
            _gameActionDomainIdToDwhId[domainId] = dwhId;
        }

        private class ActionMessagesOrderNumberComparer : IComparer<ActionMessage>
        {
            public int Compare(ActionMessage x, ActionMessage y)
            {
                // Sorts ascending by OrderNumber, with null first.
                if (ReferenceEquals(x, y)) return 0;
                if (x is null) return -1;
                if (y is null) return 1;
                return x.OrderNumber - y.OrderNumber;
            }
        }
    }
}
