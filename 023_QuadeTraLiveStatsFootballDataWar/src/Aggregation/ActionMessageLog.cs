/*
 * Keeps an ordered log of action messages for a live football game, with each message stored under
 * a numeric id, and maps domain-side keys to those ids. New master messages go at the end of the
 * log. Linked (child) messages and inserted or moved masters get an order number between their
 * neighbours, so the log stays sorted by OrderNumber. Read methods return results of Clone()
 * rather than the stored entries, and changes go back through Add, Update, Insert or MoveAfter.
 * Ids come from one counter that Clear resets, and the id-to-key dictionary must be kept in step
 * with the list by every add and remove.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Aggregation
{
    internal sealed class ActionMessageLog : IEnumerable<ActionMessage>
    {
        /// <summary>
        /// Gap between consecutive appended masters, so later midpoint inserts have room: masters
        /// at 1000 and 2000 leave 999 free order numbers between them.
        /// </summary>
        private const int OrderNumberIncrement = 1000;

        /// <summary>
        /// Last id handed out by SetActionId; ids start at 1 because the counter is pre-incremented
        /// from 0.
        /// </summary>
        private int _lastActionNumber;

        /// <summary>
        /// Messages in log order, addressable by id and walkable forwards, backwards and from a
        /// given id.
        /// </summary>
        private readonly KeyedList<int, ActionMessage> _actionMessages;

        /// <summary>
        /// Several keys may share a DomainId and map to different messages; equality is decided by
        /// DomainToDwhMappingEqualityComparer.
        /// </summary>
        private readonly Dictionary<DomainToDwhMappingKey, int> _gameActionDomainIdToDwhId;

        public ActionMessageLog()
        {
            _actionMessages = new KeyedList<int, ActionMessage>();
            _gameActionDomainIdToDwhId = new Dictionary<DomainToDwhMappingKey, int>(new DomainToDwhMappingEqualityComparer());
        }

        /// <summary>
        /// Gets the game action domain id for matching the dwh action id.
        /// </summary>
        public int GetDomainId(ActionMessage message)
        {
            // Searches the values linearly; a default KeyValuePair has a null Key, which signals
            // no match, and SingleOrDefault throws if two keys map to the same id.
            var kvpair = _gameActionDomainIdToDwhId.SingleOrDefault(kv => kv.Value == message.Id);
            if (kvpair.Key == null)
                throw new ArgumentException($"Could not find domain id for message with id '{message.Id}'");

            return kvpair.Key.DomainId;
        }

        public int GetDomainIdIncludingParentChain(ActionMessage message)
        {
            var kvPair = _gameActionDomainIdToDwhId.SingleOrDefault(kv => kv.Value == message.Id);
            // A message with no mapping of its own falls back to its parent's mapping, recursing
            // up the chain until a mapped message or a parentless one is reached.
            if (kvPair.Key == null && message.ParentMessageId != 0)
            {
                var m = Get(message.ParentMessageId);
                return GetDomainIdIncludingParentChain(m);
            }
            if (kvPair.Key == null)
                throw new ArgumentException($"Could not find domain id for message with id '{message.Id}'");

            return kvPair.Key.DomainId;
        }

        public ActionMessage GetByDomainId(DomainToDwhMappingKey mappingKey)
        {
            // Returns null when the key is unmapped, rather than throwing like the indexer lookups
            // in Insert and AddParentBeforeChild.
            if (_gameActionDomainIdToDwhId.TryGetValue(mappingKey, out var id))
            {
                var m =_actionMessages[id];
                return m?.Clone();
            }

            return null;
        }

        public ActionMessage[] GetAllByDomainId(int id)
        {
            var fromLog = new List<ActionMessage>();
            foreach (var pair in _gameActionDomainIdToDwhId)
            {
                // Matches on DomainId alone, so every message mapped under any key with this
                // domain id is collected, in dictionary enumeration order.
                if (pair.Key.DomainId == id)
                {
                    var m = _actionMessages[pair.Value]?.Clone();
                    if (m != null)
                    {
                        fromLog.Add(m);
                    }
                }
            }
            return fromLog.ToArray();
        }

        public DomainToDwhMappingKey GetMasterDomainIdMapping(int domainId)
        {
            // Picks the first key with this domain id whose message exists and is a master; if
            // none qualifies, a bare key built from the id alone is returned, which the Insert
            // overload then looks up in the dictionary.
            foreach (var keyValuePair in _gameActionDomainIdToDwhId.Where(pair => pair.Key.DomainId == domainId))
            {
                if (_actionMessages.TryGetItem(keyValuePair.Value, out var message) && message.IsMasterMessage())
                    return keyValuePair.Key;
            }
            return new DomainToDwhMappingKey(domainId);
        }

        public DomainToDwhMappingKey[] GetDomainIdMappings(int domainId)
        {
            var eventMessages = _gameActionDomainIdToDwhId.Keys.Where(key => key.DomainId == domainId).ToArray();
            return eventMessages;
        }

        public DomainToDwhMappingKey[] GetDomainIdMappings(string mappingKey)
        {
            var uniqueIds = _gameActionDomainIdToDwhId.Keys.Where(key => key.MappingKey == mappingKey).ToArray();
            return uniqueIds;
        }

        public ActionMessage Get(int id)
        {
            return _actionMessages[id]?.Clone();
        }

        public ActionMessage GetLinkedMessageByParentActionId(DomainToDwhMappingKey parentActionMappingKey, ActionType linkedActionType)
        {
            if (!_gameActionDomainIdToDwhId.TryGetValue(parentActionMappingKey, out var actionId)) return null;

            // LastOrDefault walks the whole log, so among several matching children the one
            // furthest along in log order wins.
            var linkedMessage = _actionMessages.LastOrDefault(a => a.ParentMessageId == actionId && a.ActionType == linkedActionType);

            return linkedMessage?.Clone();
        }

        public IEnumerable<ActionMessage> GetActionsFromActionMessage(int messageId, params ActionType[] actionTypes)
        {
            // Filters the messages the list yields when enumerating from messageId onward, keeping
            // only the given action types.
            return
                GetActionsFromActionMessage(messageId)
                    .Where(m => m.ActionType.In(actionTypes))
                    .Select(m => m.Clone());
        }

        public IEnumerable<ActionMessage> GetActions(params ActionType[] actionTypes)
        {
            return
                _actionMessages
                    .Where(m => m.ActionType.In(actionTypes))
                    .Select(m => m.Clone());
        }

        private IEnumerable<ActionMessage> GetActionsFromActionMessage(int messageId)
        {
            return _actionMessages.EnumerateFrom(messageId);
        }

        public ActionMessage AddParentBeforeChild(ActionMessage parentMessage, DomainToDwhMappingKey actionMappingKey, DomainToDwhMappingKey childMappingKey, int orderNumberOffset = 1)
        {
            // Only masters can be placed this way; the child must already be mapped, or the
            // dictionary indexer throws KeyNotFoundException.
            if (parentMessage.ParentMessageId != 0)
                throw new InvalidOperationException("Child action messages are not supported.");

            var childId = _gameActionDomainIdToDwhId[childMappingKey];
            var child = _actionMessages[childId];

            SetActionId(parentMessage);
            // With the default offset, a child at order 3000 gets a parent at 2999, directly
            // before it in the list.
            parentMessage.OrderNumber = child.OrderNumber - orderNumberOffset;
            _actionMessages.AddBefore(childId, parentMessage);

            AddOrUpdateActionIdMapping(parentMessage.Id, actionMappingKey);

            return parentMessage;
        }
        
        public ActionMessage AddLinked(ActionMessage message, DomainToDwhMappingKey domainActionMappingKey, int orderNumberOffset = 1)
        {
            // Linked messages need an existing parent; its order number anchors theirs.
            if (message.ParentMessageId == 0)
                throw new InvalidOperationException("Master action messages are not supported.");
                
            var parent = _actionMessages[message.ParentMessageId];

            SetActionId(message);
            // A parent at 2000 with the default offset gives 2001. After the message is placed
            // after the parent, UpdateItemOrderPosition is called with the order-number comparer
            // so the position follows that number.
            message.OrderNumber = parent.OrderNumber + orderNumberOffset;
            _actionMessages.AddAfter(parent.Id, message);
            _actionMessages.UpdateItemOrderPosition(message.Id, new ActionMessagesOrderNumberComparer());

            // A null key is allowed here, so the message is logged without any domain mapping.
            if (domainActionMappingKey != null)
            {
                AddOrUpdateActionIdMapping(message.Id, domainActionMappingKey);
            }

            return message;
        }

        public ActionMessage Add(ActionMessage message, DomainToDwhMappingKey domainActionToDwhMappingKey)
        {
            // Administrative messages are handed back untouched: they get no id or order number
            // and are not stored.
            if (message.IsAdministrativeMessage()) return message;

            // The order number is computed before the id is set. With an empty log this is 0 +
            // 1000; after a last master at 3000 it is 4000.
            message.OrderNumber = (GetLastMasterAction()?.OrderNumber ?? 0) + OrderNumberIncrement;
            SetActionId(message);
            _actionMessages[message.Id] = message;
            AddOrUpdateActionIdMapping(message.Id, domainActionToDwhMappingKey);

            return message;
        }

        public void Update(ActionMessage message)
        {
            // Replaces the stored entry under the message's existing id; it assigns no id and does
            // not reorder.
            _actionMessages[message.Id] = message;
        }

        /// <summary>
        /// Inserts a message relative to the domain action id
        /// </summary>
        public ActionMessage Insert(
            ActionMessage message, 
            DomainToDwhMappingKey insertedActionMappingKey,
            int relativeToDomainActionMappingId, RelativeOrder relativeOrder)
        {
            // Resolves the domain id to its master's mapping key so the insert is positioned
            // relative to the master message, not a linked one.
            var domainActionMappingKey = GetMasterDomainIdMapping(relativeToDomainActionMappingId);
            return Insert(message, insertedActionMappingKey, domainActionMappingKey, relativeOrder);
        }
        public ActionMessage Insert(
            ActionMessage message, 
            DomainToDwhMappingKey insertedActionMappingKey,
            DomainToDwhMappingKey relativeToDomainActionMappingKey, RelativeOrder relativeOrder)
        {
            var relativeToActionId = _gameActionDomainIdToDwhId[relativeToDomainActionMappingKey];
            var relativeToMessage = _actionMessages[relativeToActionId];
            // The id is assigned before branching, so the Add path below keeps it because Add's
            // SetActionId skips non-zero ids.
            SetActionId(message);

            if (relativeOrder == RelativeOrder.After)
            {
                var lastMaster = GetLastMasterAction();
                // Inserting after the last master is an append, so the order number comes from
                // Add's +1000 rule instead of a midpoint.
                if (relativeToActionId == (lastMaster?.Id ?? 0))
                {
                    return Add(message, insertedActionMappingKey);
                }
                else
                {
                    var next = GetNextMasterAction(relativeToActionId);
                    // Takes the midpoint with integer division: relative 2000 and next master 3000
                    // give 2500, placed just before that next master and so after any linked
                    // messages of the relative one.
                    message.OrderNumber = relativeToMessage.OrderNumber + (next.OrderNumber - relativeToMessage.OrderNumber) / 2;
                    _actionMessages.AddBefore(next.Id, message);
                }
            }
            else
            {
                var prev = GetPreviousMasterMessage(relativeToActionId);
                if (prev == null)
                {
                    // With no earlier master the message becomes first: a relative order of 1000
                    // gives 500.
                    message.OrderNumber = relativeToMessage.OrderNumber / 2;
                    _actionMessages.AddFirst(message);
                }
                else
                {
                    // Midpoint between the previous master and the relative message, e.g. 1000 and
                    // 2000 give 1500. The message goes directly before the relative message.
                    message.OrderNumber = prev.OrderNumber + (relativeToMessage.OrderNumber - prev.OrderNumber) / 2;
                    _actionMessages.AddBefore(relativeToActionId, message);
                }
            }

            AddOrUpdateActionIdMapping(message.Id, insertedActionMappingKey);

            return message;
        }

        public ActionMessage[] MoveAfter(int? targetId, int messageId)
        {
            // A null target means moving to the front, with 0 as the lower order bound.
            var prev = targetId.HasValue ? _actionMessages[targetId.Value] : null;
            var mover = Get(messageId);
            if (!mover.IsMasterMessage())
            {
                throw new InvalidOperationException($"Moving linked actions is not supported");
            }

            var prevOrderNumber = prev?.OrderNumber ?? 0;
            // With no target, the upper bound is the first message in the log.
            var next = prev != null ? GetNextMasterAction(prev.Id) : this.First().Clone();
            int newOrderNumber;
            if (next != null)
            {
                // The mover already sits right after the target, so nothing is renumbered and an
                // empty array is returned.
                if (next.Id == messageId)
                {
                    return new ActionMessage[0]; // no change
                }
                // Midpoint between neighbours: previous 1000 and next 2000 give 1500; with no next
                // master the mover goes 1000 past the previous one.
                newOrderNumber = (prevOrderNumber + next.OrderNumber) / 2;
            }
            else
            {
                newOrderNumber = prevOrderNumber + OrderNumberIncrement;
            }

            _actionMessages[mover.Id] = mover;
            mover.OrderNumber = newOrderNumber;
            mover.IsSystemEdit = true;

            // Children are gathered before repositioning, because the walk starts at the mover's
            // current place in the list.
            var children = GetChildrenWithoutMasterTypeMessages(messageId);
            _actionMessages.UpdateItemOrderPosition(mover.Id, new ActionMessagesOrderNumberComparer());

            if (!children.Any() || (children.Length != 0 && children.All(a => a.IsMasterMessage())))
            {
                return new []{mover};
            }

            var newChildOrderNumber = newOrderNumber;
            foreach (var child in children)
            {
                newChildOrderNumber += 1;
                child.OrderNumber = newChildOrderNumber;
                _actionMessages[child.Id] = child;
                _actionMessages.UpdateItemOrderPosition(child.Id, new ActionMessagesOrderNumberComparer());
            }

            // Returns the mover followed by its renumbered descendants, in the order they were
            // renumbered.
            return (new [] {mover}).Concat(children).ToArray();
        }

        public void Remove(int actionId)
        {
            // After the message is removed, only the first dictionary entry pointing to its id is
            // dropped.
            _actionMessages.Remove(actionId);
            foreach (var pair in _gameActionDomainIdToDwhId)
            {
                if (pair.Value == actionId)
                {
                    _gameActionDomainIdToDwhId.Remove(pair.Key);
                    // Breaking right after the removal avoids continuing to enumerate a dictionary
                    // that has just been modified, which would throw.
                    break;
                }
            }
        }

        public void Clear()
        {
            // Resetting the counter makes ids restart at 1 after the log is emptied.
            _lastActionNumber = 0;
            _actionMessages.Clear();
            _gameActionDomainIdToDwhId.Clear();
        }

        public IEnumerator<ActionMessage> GetEnumerator()
        {
            // Each element goes through Clone(), so callers enumerate the results of Clone()
            // rather than the stored entries.
            return _actionMessages.Select(a => a?.Clone()).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _actionMessages.Select(a => a?.Clone()).GetEnumerator();
        }

        private class ActionMessagesOrderNumberComparer : IComparer<ActionMessage>
        {
            public int Compare(ActionMessage x, ActionMessage y)
            {
                if (ReferenceEquals(x, y)) return 0;
                if (x is null) return -1;
                if (y is null) return 1;
                // Nulls sort first; otherwise the difference of order numbers gives the sign, e.g.
                // 1500 vs 2000 gives -500.
                return x.OrderNumber - y.OrderNumber;
            }
        }

        public ActionMessage GetLastMasterAction()
        {
            // Walks backwards from the end, so the newest master in log order is found without
            // scanning the whole log.
            return _actionMessages.ReverseEnumerate().FirstOrDefault(a => a.IsMasterMessage())?.Clone();
        }

        public ActionMessage GetLastAction(ActionType actionType, ActionSubtype? actionSubType = null)
        {
            // The subtype is only part of the match when one is supplied; otherwise any subtype of
            // the action type qualifies.
            var actionMessage = actionSubType.HasValue
                ? FindLastAction(a => a.ActionType == actionType && a.SubType == actionSubType)
                : FindLastAction(a => a.ActionType == actionType);

            return actionMessage?.Clone();
        }

        public ActionMessage GetLastAction(ActionType actionType, PeriodType periodType, int period)
        {
            // Matches type, period type and period together, and returns the latest such message
            // in log order.
            var actionMessage = FindLastAction(a => a.ActionType == actionType && a.PeriodType == periodType && a.Period == period);

            return actionMessage?.Clone();
        }

        private ActionMessage FindLastAction(Func<ActionMessage, bool> predicate)
        {
            // Returns the stored entry itself; the public callers clone it before handing it out.
            return _actionMessages.ReverseEnumerate().FirstOrDefault(predicate);
        }

        private ActionMessage GetPreviousMasterMessage(int key)
        {
            // Steps back one message at a time, skipping linked messages, until a master or the
            // start of the log is reached.
            while (true)
            {
                var a = _actionMessages.Previous(key);
                if (a == null) return null;
                if (a.IsMasterMessage()) return a.Clone();
                key = a.Id;
            }
        }

        public ActionMessage GetNextAction(int key)
        {
            // Unlike the master-only walks, this returns the immediate neighbour whether it is a
            // master or a linked message.
            return _actionMessages.Next(key)?.Clone();
        }
        
        public ActionMessage GetPreviousAction(int key)
        {
            return _actionMessages.Previous(key)?.Clone();
        }

        private ActionMessage GetNextMasterAction(int key)
        {
            while (true)
            {
                // Skips linked messages going forward; Insert and MoveAfter use the result as the
                // upper bound for a midpoint order number.
                var a = _actionMessages.Next(key);
                if (a == null) return null;
                if (a.IsMasterMessage()) return a.Clone();
                key = a.Id;
            }
        }

        public ActionMessage GetPreviousMasterAction(int key)
        {
            while (true)
            {
                var a = _actionMessages.Previous(key);
                if (a == null) return null;
                if (a.IsMasterMessage()) return a.Clone();
                key = a.Id;
            }
        }

        public void AddOrUpdateActionMapping(ActionMessage message, DomainToDwhMappingKey mappingKey)
        {
            AddOrUpdateActionIdMapping(message.Id, mappingKey);
        }

        private void SetActionId(ActionMessage message)
        {
            // Only unset ids (0) are assigned, so a message that already has an id keeps it and
            // the counter does not advance.
            if (message.Id == 0) message.Id = ++_lastActionNumber;
        }

        private void AddOrUpdateActionIdMapping(int dwhId, DomainToDwhMappingKey mappingKey)
        {
            // A null key means the message is logged without a mapping; an existing key is
            // overwritten so that it points at the newer id.
            if (mappingKey == null) return;

            _gameActionDomainIdToDwhId[mappingKey] = dwhId;
        }

        private ActionMessage[] GetChildrenWithoutMasterTypeMessages(int parentId)
        {
            var messages = new List<ActionMessage>();
            // Starts from the parent's place in the log and keeps only its direct children. Each
            // non-master child is followed at once by its own descendants. Master children are
            // left out together with their subtrees.
            foreach (var a in _actionMessages.EnumerateFrom(parentId))
            {
                if (a.ParentMessageId != parentId) continue;
                if (!a.IsMasterMessage())
                {
                    var m = a.Clone();
                    messages.Add(m);
                    messages.AddRange(GetChildrenWithoutMasterTypeMessages(m.Id));
                }
            }
            return messages.ToArray();
        }
    }
}
