/*
 * Gives each registered message the next 1-based id, keeps the messages in arrival order, and
 * returns every message from a given id onward so a reader can catch up from the last id it saw.
 * The id is taken from the list count, so id n always sits at list index n-1. Registration, reads
 * and Clear share one lock. Clear also forgets the match-complete id, and numbering restarts at 1.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;
using System.Linq;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.Aggregators
{
    class MessageSequenceLog
    {
        private readonly List<IdMessageBase> messageSequence;

        /// <summary>
        /// Id of the last registered action message with type Status and subtype Complete. It is
        /// null until such a message arrives, and null again after Clear. A later Status/Complete
        /// message replaces an earlier one.
        /// </summary>
        public int? MatchCompleteMessageId { get; private set; }

        private readonly object messageSequenceLock = new object();

        public MessageSequenceLog()
        {
            messageSequence = new List<IdMessageBase>();
        }

        /// <summary>
        /// The count equals the highest id issued, because ids are count + 1 and entries are only
        /// removed all at once by Clear.
        /// </summary>
        public int LastSequenceId { get { return messageSequence.Count; } }

        public void Clear()
        {
            lock (messageSequenceLock)
            {
                MatchCompleteMessageId = null;

                messageSequence.Clear();
            }
        }

        public void RegisterMessage(IdMessageBase message)
        {
            lock (messageSequenceLock)
            {
                // The id is computed and the message appended under the same lock, so two
                // concurrent calls cannot get the same id. With 3 messages stored, the new one
                // gets id 4 at index 3.
                message.MessageId = LastSequenceId + 1;
                messageSequence.Add(message);

                if (message is ActionMessage m && m.ActionType == ActionType.Status && m.SubType == ActionSubtype.Complete)
                {
                    MatchCompleteMessageId = m.MessageId;
                }
            }
        }

        public IdMessageBase[] GetMessagesBySequenceId(int fromSequenceId)
        {
            // Rejects 0 and negative ids, since ids start at 1.
            Guard.ArgumentGreaterThan(fromSequenceId, 0, nameof(fromSequenceId));

            lock (messageSequenceLock)
            {
                var lastSequenceId = LastSequenceId;
                // A reader that is already up to date gets an empty array, not an error. With 5
                // messages, asking from 6 returns nothing.
                if (fromSequenceId > lastSequenceId)
                {
                    return new IdMessageBase[0];
                }
                
                // Converts the 1-based id to an index. With 5 messages, asking from 3 gives
                // GetRange(2, 3), which is ids 3, 4 and 5. The result is a new array, so later
                // registrations do not change what the caller holds.
                return messageSequence.GetRange(fromSequenceId - 1, lastSequenceId - fromSequenceId + 1).ToArray();
            }
        }
    }
}
