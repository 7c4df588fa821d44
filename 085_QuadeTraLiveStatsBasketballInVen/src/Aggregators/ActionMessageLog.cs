/*
 * Keeps an in-memory, ordered log of action messages and indexes it three ways. AddMessage stamps
 * each message with the next sequence id and stores it. It also indexes the message by its action
 * number, unless the message is administrative, and by an optional domain id; AddLinkedMessage
 * also records the new domain id under its parent's domain id. The lookup methods return the
 * Clone() of a stored message, while UpdateMessage swaps in a new instance for an already known
 * domain id. Clear resets both counters and all indexes, and the constructor calls it so the log
 * starts empty at sequence id 0.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.Aggregators
{
    internal class ActionMessageLog
    {
        /// <summary>
        /// Guards only the two id counters; the dictionaries and the sorted list are not accessed
        /// under this lock.
        /// </summary>
        private readonly object _sequenceSync = new object();
        private readonly Dictionary<int, int> _actionNumberToSequenceId;
        private readonly Dictionary<int, int> _domainIdToSequenceId;
        /// <summary>
        /// Keys run without gaps from 1 to LastSequenceId because each AddMessage takes the next id
        /// and only Clear removes entries; GetCloneMessages relies on that.
        /// </summary>
        private readonly SortedList<int, ActionMessage> _sequenceIdToMessage;
        public int LastSequenceId { get; private set; }
        public int LastTvFeedId { get; private set; }
        /// <summary>
        /// Maps a parent's domain id to the domain ids of messages added as linked to it; the
        /// HashSet keeps each link once.
        /// </summary>
        private readonly Dictionary<int, HashSet<int>> _domainActionIdToLinkedActionsIdMap;

        public ActionMessageLog()
        {
            _domainIdToSequenceId = new Dictionary<int, int>();
            _actionNumberToSequenceId = new Dictionary<int, int>();
            _sequenceIdToMessage = new SortedList<int, ActionMessage>();
            _domainActionIdToLinkedActionsIdMap = new Dictionary<int, HashSet<int>>();
            Clear();
        }

        /// <summary>
        /// A separate counter, used only to number non-administrative messages that arrive with
        /// ActionNumber 0; the first such message gets 1.
        /// </summary>
        private int GetNewTvFeedId()
        {
            int result;
            lock (_sequenceSync)
            {
                result = LastTvFeedId + 1;
                LastTvFeedId = result;
            }
            return result;
        }

        private int GetNewSequenceId()
        {
            int result;
            lock (_sequenceSync)
            {
                result = LastSequenceId + 1;
                LastSequenceId = result;
            }
            return result;
        }

        public void Clear()
        {
            LastTvFeedId = 0;
            LastSequenceId = 0;
            _domainIdToSequenceId.Clear();
            _sequenceIdToMessage.Clear();
            _actionNumberToSequenceId.Clear();
            _domainActionIdToLinkedActionsIdMap.Clear();
        }

        /// <summary>
        /// Mutates the passed message: it sets MessageId, may set ActionNumber and, when
        /// domainActionId is given, sets ActionDomainId. The same instance is stored, not a clone.
        /// A later message with the same action number or domain id repoints that index to itself,
        /// while the older message stays in the sequence log.
        /// </summary>
        public void AddMessage(ActionMessage message, int? domainActionId = null)
        {
            int messageId = GetNewSequenceId();
            message.MessageId = messageId;
            _sequenceIdToMessage.Add(messageId, message);
            if (!message.IsAdministrativeAction)
            {
                // Example: with LastTvFeedId at 4, a message with ActionNumber 0 gets ActionNumber
                // 5 and is indexed under 5.
                if (message.ActionNumber == 0)
                {
                    // This is an action from the official - new (administrative) action without any tvFeedId
                    int tvFeedId = GetNewTvFeedId();
                    message.ActionNumber = tvFeedId;
                }
                _actionNumberToSequenceId[message.ActionNumber] = messageId;
            }

            if (domainActionId == null)
            {
                return;
            }
            _domainIdToSequenceId[domainActionId.Value] = messageId;
            message.ActionDomainId = domainActionId.Value;
        }

        public void AddLinkedMessage(ActionMessage message, int? domainActionId, ActionMessage parentMessage)
        {
            AddMessage(message, domainActionId);

            // The link is recorded only when both a parent and a domain id exist; the key is the
            // parent's ActionDomainId, which AddMessage sets only when the parent itself was added
            // with a domain id.
            if (parentMessage != null && domainActionId!=null)
            {
                AddLinkedActionToMap(parentMessage.ActionDomainId, (int)domainActionId);
            }
        }

        public ActionMessage GetCloneMessageByTvFeedActionId(int tvFeedActionId)
        {
            // Returns null when the action number was never indexed; otherwise returns the Clone()
            // of the message currently stored under it.
            if (_actionNumberToSequenceId.TryGetValue(tvFeedActionId, out var sequenceId))
            {
                return _sequenceIdToMessage[sequenceId].Clone();
            }
            return null;
        }

        public ActionMessage GetCloneMessageByDomainId(int domainId)
        {
            if (_domainIdToSequenceId.TryGetValue(domainId, out var sequenceId))
            {
                return _sequenceIdToMessage[sequenceId].Clone();
            }
            return null;
        }

        /// <summary>
        /// Updates message, which has already been added to this log
        /// </summary>
        public void UpdateMessage(ActionMessage message)
        {
            // Looks the message up by its ActionDomainId, so a message never added with a domain
            // id is ignored. The replacement keeps the old sequence id, so lookups by action
            // number and GetCloneMessages also see the new instance; its MessageId is not changed
            // here.
            if (_domainIdToSequenceId.TryGetValue(message.ActionDomainId, out var sequenceId))
            {
                _sequenceIdToMessage[sequenceId] = message;
            }
        }

        public ActionMessage[] GetCloneMessages(int fromSequenceIdExclusive)
        {
            // Example: LastSequenceId 5 and fromSequenceIdExclusive 2 give a count of 3 and copy
            // ids 3, 4, 5 into indexes 0, 1, 2. Negative input is treated as 0, and a value at or
            // past LastSequenceId yields an empty array.
            int firstSequenceId = Math.Max(0, fromSequenceIdExclusive);
            int messagesCount = LastSequenceId - firstSequenceId;
            if (messagesCount <= 0)
            {
                return Array.Empty<ActionMessage>();
            }
            var result = new ActionMessage[messagesCount];
            for (int sequenceId = firstSequenceId + 1; sequenceId <= LastSequenceId; sequenceId++)
            {
                int resultArrayIndex = sequenceId - firstSequenceId - 1;
                result[resultArrayIndex] = _sequenceIdToMessage[sequenceId].Clone();
            }
            return result;
        }

        /// <summary>
        /// This function calls a function to return the vars. Ensure there is no locking happening here outside of the function call.
        /// </summary>        
        public ActionMessage[] GetLinkedActionMessages(int domainId)
        {
            var cloneOfLinkedActionMessages = new List<ActionMessage>();
            // Returns an empty array when nothing is linked; otherwise one entry per linked id in
            // HashSet order, which is unspecified. GetCloneMessageByDomainId returns null for an
            // id with no indexed message.
            if (!_domainActionIdToLinkedActionsIdMap.TryGetValue(domainId, out var linkedActionIds))
            {
                return cloneOfLinkedActionMessages.ToArray();
            }

            foreach (var linkedActionId in linkedActionIds)
            {
                cloneOfLinkedActionMessages.Add(GetCloneMessageByDomainId(linkedActionId));
            }
            
            return cloneOfLinkedActionMessages.ToArray();
        }
        
        private void AddLinkedActionToMap(int masterActionId, int linkedActionId)
        {
            if (_domainActionIdToLinkedActionsIdMap.TryGetValue(masterActionId, out var linkedActionIds))
            {
                linkedActionIds.Add(linkedActionId);
            }
            else
            {
                _domainActionIdToLinkedActionsIdMap[masterActionId] = new HashSet<int>
                {
                    linkedActionId,
                };
            }
        }

        public void DeleteLinkedActionIdFromChildMap(int domainId)
        {
            // Removes domainId from every parent's set. Matches are collected first because a
            // HashSet cannot be changed while it is being enumerated. Parent keys stay even when
            // their set becomes empty, and the message itself stays in the log.
            foreach (var mappingPair in _domainActionIdToLinkedActionsIdMap.Values)
            {
                var deleteList = new List<int>();
                foreach (var value in mappingPair)
                {
                    if (domainId == value)
                    {
                        deleteList.Add(value);
                    }
                }

                foreach(int valueToDelete in deleteList)
                {
                    mappingPair.Remove(valueToDelete);
                }
            }
        }
    }
}
