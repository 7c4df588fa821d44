namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Aggregators
{
    using System;
    using System.Collections.Generic;

    using QuadeTra.LiveStats.Basketball.TvFeed.DataContracts;

    /// <summary>
    /// Contains logged message to support incremental updates for stats events feed.
    /// </summary>
    internal class ActionMessageLog
    {
        /// <summary>
        /// Looks up the sequence id of the latest message logged under a given action number.
        /// </summary>
        private readonly Dictionary<int, int> tvFeedIdToSequenceId;
        /// <summary>
        /// Looks up the sequence id of the latest message logged under a given domain action id.
        /// </summary>
        private readonly Dictionary<int, int> domainIdToSequenceId;
        /// <summary>
        /// Holds every logged message, keyed by sequence id. Keys run 1, 2, 3 and so on with no
        /// gaps, because each AddMessage call adds exactly one entry.
        /// </summary>
        private readonly SortedList<int, ActionMessage> sequenceIdToMessage;
        /// <summary>
        /// Maps a master action's domain id to the domain ids of its linked actions.
        /// </summary>
        private readonly Dictionary<int, HashSet<int>> domainActionIdToLinkedActionsIdMap;

        /// <summary>
        ///  Gets currently correct SequenceId.
        /// </summary>
        public int LastSequenceId { get; private set; }

        /// <summary>
        ///  Gets currently correct TvFeedId.
        /// </summary>
        public int LastTvFeedId { get; private set; }

        /// <summary>
        /// The lock object for generating ids.
        /// </summary>
        private readonly object sequenceSync = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="ActionMessageLog"/> class. 
        /// Contains logged message to support incremental updates for stats events feed
        /// </summary>
        public ActionMessageLog()
        {
            this.domainIdToSequenceId = new Dictionary<int, int>();
            this.tvFeedIdToSequenceId = new Dictionary<int, int>();
            this.sequenceIdToMessage = new SortedList<int, ActionMessage>();
            this.domainActionIdToLinkedActionsIdMap = new Dictionary<int, HashSet<int>>();
            // Sets both counters to zero, so the first sequence id and the first generated action
            // number are both 1.
            this.Clear();
        }

        /// <summary>
        /// The get new tv feed id.
        /// </summary>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        private int GetNewTvFeedId()
        {
            int result;
            // The shared lock keeps two concurrent callers from getting the same action number.
            lock (this.sequenceSync)
            {
                result = ++this.LastTvFeedId;
            }

            return result;
        }

        /// <summary>
        /// The get new id.
        /// </summary>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        private int GetNewSequenceId()
        {
            int result;
            // Uses the same lock as action numbers, so each increment and read happens as one
            // step.
            lock (this.sequenceSync)
            {
                result = ++this.LastSequenceId;
            }

            return result;
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear()
        {
            this.LastTvFeedId = 0;
            this.LastSequenceId = 0;
            this.domainIdToSequenceId.Clear();
            this.sequenceIdToMessage.Clear();
            this.tvFeedIdToSequenceId.Clear();
            this.domainActionIdToLinkedActionsIdMap.Clear();
        }

        /// <summary>
        /// Adds the message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="domainActionId">The domain action id.</param>
        public void AddMessage(ActionMessage message, int? domainActionId = null)
        {
            // Sequence ids are contiguous from 1. GetCloneMessages relies on this to index
            // messages directly.
            var sequenceId = this.GetNewSequenceId();

            // The sequence id is stamped on the caller's message object itself, and that same
            // object is stored.
            message.MessageId = sequenceId;
            this.sequenceIdToMessage.Add(sequenceId, message);

            // Administrative actions get no action number and cannot be found by action number.
            if (!message.IsAdministrativeAction)
            {
                // A nonzero ActionNumber supplied by the caller is kept. Only zero gets a
                // generated number.
                if (message.ActionNumber == 0)
                {
                    // Is it already set?
                    var newTvFeedId = this.GetNewTvFeedId();
                    message.ActionNumber = newTvFeedId;
                }

                // Overwrites any earlier entry, so a resent action number resolves to its newest
                // message.
                this.tvFeedIdToSequenceId[message.ActionNumber] = sequenceId;
            }

            if (domainActionId.HasValue)
            {
                // A later message with the same domain id replaces the earlier lookup entry.
                this.domainIdToSequenceId[domainActionId.Value] = sequenceId;
                message.ActionDomainId = domainActionId.Value;
            }
        }

        /// <summary>
        /// Adds linked action message.
        /// </summary>
        /// <param name="message">Linked message to add.</param>
        /// <param name="domainActionId">Linked action's id.</param>
        /// <param name="parentMessage">Parent message.</param>
        public void AddLinkedMessage(ActionMessage message, int? domainActionId, ActionMessage parentMessage)
        {
            this.AddMessage(message, domainActionId);
            // A link is recorded only when both the parent and the domain id are given. The key is
            // the parent's ActionDomainId, which is the value AddMessage set for it.
            if (parentMessage != null && domainActionId != null)
            {
                this.AddLinkedActionToMap(parentMessage.ActionDomainId, domainActionId.Value);
            }
        }

        /// <summary>
        /// The get action message.
        /// </summary>
        /// <param name="tvFeedActionId">
        /// The tv feed action id.
        /// </param>
        /// <returns>
        /// The <see cref="ActionMessage"/>.
        /// </returns>
        public ActionMessage GetCloneMessageByTvFeedActionId(int tvFeedActionId)
        {
            int sequenceId;
            if (this.tvFeedIdToSequenceId.TryGetValue(tvFeedActionId, out sequenceId))
            {
                // Returns a clone so callers cannot change the logged message.
                return this.sequenceIdToMessage[sequenceId].Clone();
            }

            return null;
        }

        /// <summary>
        /// Gets clone of logged message associated with given domain action id.
        /// </summary>
        /// <param name="domainId">Action id assigned by LiveStats.</param>
        /// <returns>Requested message.</returns>
        public ActionMessage GetCloneMessageByDomainId(int domainId)
        {
            int sequenceId;
            if (this.domainIdToSequenceId.TryGetValue(domainId, out sequenceId))
            {
                return this.sequenceIdToMessage[sequenceId].Clone();
            }

            return null;
        }

        /// <summary>
        /// Gets clones of logged actions after given sequence id.
        /// </summary>
        /// <param name="fromSequenceIdExclusive">
        /// Sequence id after which actions should be returned, where -1 means from the start of feed.
        /// </param>
        /// <returns>
        /// Requested actions.
        /// </returns>
        public ActionMessage[] GetCloneMessages(int fromSequenceIdExclusive)
        {
            // Any negative value is treated as 0, which means from the start of the log.
            if (fromSequenceIdExclusive < 0)
            {
                fromSequenceIdExclusive = 0;
            }

            // For example, with LastSequenceId 10 and fromSequenceIdExclusive 7, count is 3 and
            // sequence ids 8, 9 and 10 fill indices 0 to 2. A value equal to LastSequenceId gives
            // an empty array.
            var count = this.LastSequenceId - fromSequenceIdExclusive;
            if (count < 0)
            {
                return new ActionMessage[0];
            }
            
            var result = new ActionMessage[count];
            for (var i = fromSequenceIdExclusive + 1; i <= this.LastSequenceId; i++)
            {
                var j = i - fromSequenceIdExclusive - 1;
                result[j] = this.sequenceIdToMessage[i].Clone();
            }

            return result;
        }

        /// <summary>
        /// Gets linked actions for master action from linked actions map.
        /// </summary>
        /// <param name="domainId">Id of master action in map.</param>
        /// <returns>Linked actions for master action.</returns>
        public ActionMessage[] GetLinkedActionMessages(int domainId)
        {
            var result = new List<ActionMessage>();
            // A master with no links gives an empty array, not null.
            if (!this.domainActionIdToLinkedActionsIdMap.TryGetValue(domainId, out var actionIds))
            {
                return result.ToArray();
            }

            foreach (var actionId in actionIds)
            {
                // Order follows the HashSet's enumeration, not logging order. A linked id with no
                // logged message adds a null element.
                result.Add(this.GetCloneMessageByDomainId(actionId));
            }

            return result.ToArray();
        }

        /// <summary>
        /// Adds action to linked actions map.
        /// </summary>
        /// <param name="masterActionId">Id of master action.</param>
        /// <param name="linkedActionId">Id of linked action.</param>
        private void AddLinkedActionToMap(int masterActionId, int linkedActionId)
        {
            if (this.domainActionIdToLinkedActionsIdMap.TryGetValue(masterActionId, out var actionIds))
            {
                actionIds.Add(linkedActionId);
                return;
            }

            // A HashSet makes linking the same action twice have no effect.
            this.domainActionIdToLinkedActionsIdMap[masterActionId] = new HashSet<int> { linkedActionId };
        }

        /// <summary>
        /// Removes action id from linked action map.
        /// </summary>
        /// <param name="domainId">Id to remove.</param>
        public void DeleteLinkedActionIdFromChildMap(int domainId)
        {
            // Removes the id from every master's set. Sets that end up empty stay in the map.
            foreach (var actionIds in this.domainActionIdToLinkedActionsIdMap.Values)
            {
                // Removals are collected first, because changing a HashSet while enumerating it
                // throws.
                var toDelete = new List<int>();
                foreach (var actionId in actionIds)
                {
                    if (domainId == actionId)
                    {
                        toDelete.Add(actionId);
                    }
                }

                foreach (var actionId in toDelete)
                {
                    actionIds.Remove(actionId);
                }
            }
        }
    }
}
