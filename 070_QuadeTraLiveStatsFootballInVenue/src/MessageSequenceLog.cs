/*
 * Keeps an in-memory, append-only log of feed messages, giving each a message id equal to its
 * 1-based position in the log. Action messages also get a running action number unless they
 * already have one or are administrative. They can be indexed by a DomainToSequenceKey so that the
 * latest message for that key can be looked up. Readers receive clones, not the stored instances,
 * and CloneNewMessages returns everything after a given id. Clear resets ids, action numbers and
 * both indexes together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Football.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.Football.InVenueFeed.DataContracts.Action;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using MessageType = QuadeTra.LiveStats.Football.InVenueFeed.DataContracts.MessageType;

namespace QuadeTra.LiveStats.Football.InVenueFeed
{
    internal class MessageSequenceLog
    {
        private readonly List<SequentialMessage> messages;
        private readonly Dictionary<DomainToSequenceKey, ActionMessage> latestActionMessageIndex;
        /// <summary>
        /// Holds the latest message per generic type argument used at registration, not per runtime
        /// type.
        /// </summary>
        private readonly Dictionary<Type, SequentialMessage> latestTypedMessageIndex;
        private int lastActionNumber;

        /// <summary>
        /// Equals the id of the most recently registered message, or 0 when the log is empty.
        /// </summary>
        public int LastSequenceId => messages.Count;

        public MessageSequenceLog()
        {
            lastActionNumber = 0;

            messages = new List<SequentialMessage>();
            latestActionMessageIndex = new Dictionary<DomainToSequenceKey, ActionMessage>();
            latestTypedMessageIndex = new Dictionary<Type, SequentialMessage>();
        }

        public void RegisterSequenceMessage<TMessage>(TMessage message)
            where TMessage : SequentialMessage
        {
            // Ids start at 1, so id n sits at list index n-1; after three messages the next one
            // gets 4.
            message.MessageId = messages.Count + 1;
            messages.Add(message);
            // typeof(TMessage) is the static type at the call site, so RegisterActionMessage
            // always indexes under ActionMessage whatever the runtime subtype is.
            latestTypedMessageIndex[typeof(TMessage)] = message;
        }

        public void RegisterActionMessage(ActionMessage message)
        {
            AddActionNumber(message);
            RegisterSequenceMessage(message);
        }

        public void RegisterActionMessage(ActionMessage message, DomainToSequenceKey domainToSequenceKey)
        {
            RegisterActionMessage(message);
            // Overwrites any earlier message for the same key, so lookups only see the newest one.
            latestActionMessageIndex[domainToSequenceKey] = message;
        }

        public void RegisterChildActionMessage(ActionMessage actionMessage, DomainToSequenceKey domainToSequenceKey)
        {
            // Only messages with a nonzero PreviousAction pass; null or 0 throws before anything
            // is registered or numbered.
            if (actionMessage.PreviousAction == null || actionMessage.PreviousAction == 0)
            {
                throw new InvalidOperationException("Child action messages are not supported.");
            }

            RegisterActionMessage(actionMessage, domainToSequenceKey);
        }

        public IReadOnlyCollection<ActionMessage> GetActionMessagesWithTeam(PeriodType periodType, int periodNumber)
        {
            return messages.OfType<ActionMessage>()
                .Where(m => m.PeriodType == periodType && m.Period == periodNumber && m.TeamNumber != null)
                .Select(m => (ActionMessage)m.Clone())
                .ToList();
        }

        public TMessage GetLastMessage<TMessage>()
            where TMessage : SequentialMessage
        {
            if (latestTypedMessageIndex.TryGetValue(typeof(TMessage), out var message) == false)
            {
                return default;
            }

            return (TMessage)message.Clone();
        }

        public ActionMessage GetActionByDomainToSequenceKey(DomainToSequenceKey domainToSequenceKey)
        {
            if (latestActionMessageIndex.TryGetValue(domainToSequenceKey, out var message) == false)
            {
                return null;
            }

            // A deleted latest message makes the key look unknown to callers.
            if(message.Deleted != null)
            {
                return null;
            }

            return (ActionMessage)message.Clone();
        }

        public DomainToSequenceKey[] GetDomainIdMappings(int gameActionId)
        {
            return latestActionMessageIndex.Keys.Where(key => key.DomainId == gameActionId).ToArray();
        }

        public DomainToSequenceKey GetDomainToSequenceKey(int gameActionId, int actionNumber)
        {
            // Linear scan over the keys, matching on the indexed message's action number; yields
            // default when nothing matches.
            return latestActionMessageIndex.Keys.FirstOrDefault(key => key.DomainId == gameActionId
                && latestActionMessageIndex[key].ActionNumber == actionNumber);
        }

        public void Clear()
        {
            lastActionNumber = 0;
            messages.Clear();
            latestActionMessageIndex.Clear();
            latestTypedMessageIndex.Clear();
        }

        private void AddActionNumber(ActionMessage actionMessage)
        {
            // Add the action number to any messages. If it's an administrative message, we don't
            // want to add it.
            // Also, if an action number already exists, we won't override it. Action numbers are
            // typically only used in test files as we calculate them at run time.
            if (actionMessage.ActionNumber != 0 || actionMessage.IsAdministrativeMessage())
            {
                return;
            }

            // Pre-increment: the first numbered action gets 1, the next 2; skipped messages leave
            // the counter unchanged.
            actionMessage.ActionNumber = ++lastActionNumber;
        }

        public MessageBase[] CloneNewMessages(int lastMessageId, ICollection<MessageType> messageTypes)
        {
            // Relies on ids equalling positions: passing 5 skips ids 1–5 and returns id 6 onward,
            // filtered by type, so passing an earlier LastSequenceId yields only newer messages.
            return messages.Skip(lastMessageId)
                .Where(m => messageTypes.Contains(m.MessageType))
                .Select(m => m.Clone())
                .Cast<MessageBase>()
                .ToArray();
        }
    }
}
