/*
 * Keeps an ordered, lock-guarded list of outgoing messages, numbering them 1, 2, 3 and so on as
 * they are registered. It remembers the id of the status-complete message so that reads can stop
 * there, and Clear resets both the numbering and that marker.
 */
using System.Collections.Generic;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.DataContracts;
using QuadeTra.LiveStats.Core;
using DataWarehouse = QuadeTra.LiveStats.DataWarehouse;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation
{
    public class MessageSequenceLog
    {
        private readonly object _messageSequenceLock = new object();
        private readonly List<DataWarehouse.LiveStream.DataContracts.IdMessageBase> _messageSequence;

        public int? GameCompleteMessageId { get; private set; }

        public MessageSequenceLog()
        {
            _messageSequence = new List<DataWarehouse.LiveStream.DataContracts.IdMessageBase>();
        }

        public int LastSequenceId()
        {
            lock (_messageSequenceLock)
            {
                return _messageSequence.Count;
            }
        }

        public void Clear()
        {
            lock (_messageSequenceLock)
            {
                GameCompleteMessageId = null;
                _messageSequence.Clear();
            }
        }

        public void RegisterMessage(DataWarehouse.LiveStream.DataContracts.IdMessageBase message)
        {
            lock (_messageSequenceLock)
            {
                // Ids equal the 1-based position in the list. The nested LastSequenceId call takes
                // the same lock again, which C# monitors allow for the owning thread.
                message.MessageId = LastSequenceId() + 1;

                _messageSequence.Add(message);

                if (message is ActionMessage actionMessage && actionMessage.ActionType == ActionType.Status && actionMessage.SubType == ActionSubtype.Complete)
                {
                    // A later Complete message overwrites an earlier id.
                    GameCompleteMessageId = actionMessage.MessageId;
                }
            }
        }

        public DataWarehouse.LiveStream.DataContracts.IdMessageBase[] GetMessagesBySequenceId(int fromSequenceId, int? toSequenceId)
        {
            // Sequence ids start at 1, so the start must be above 0.
            Guard.ArgumentGreaterThan(fromSequenceId, 0, nameof(fromSequenceId));

            lock (_messageSequenceLock)
            {
                var lastSequenceId = LastSequenceId();
                if (fromSequenceId > lastSequenceId)
                {
                    return new DataWarehouse.LiveStream.DataContracts.IdMessageBase[] { };
                }

                var fromRange = fromSequenceId - 1; // range is 0-based
                // Example: from 3 to 5 gives ranges 2 to 4 and a count of 3, returning messages 3,
                // 4 and 5.
                var toRange = (toSequenceId ?? lastSequenceId) - 1; // range is 0-based

                if (fromRange > toRange)
                {
                    throw new System.InvalidOperationException("Invalid query for sequence log");
                }

                var range = (toRange - fromRange) + 1; // count must be inclusive both from ranges
                return _messageSequence.GetRange(fromRange, range).ToArray();
            }
        }
    }
}
