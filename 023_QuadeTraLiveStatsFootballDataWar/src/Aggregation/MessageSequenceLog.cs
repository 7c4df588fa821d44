using System.Collections.Generic;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts;

namespace QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Aggregation
{
    /// <summary>
    /// Append-only log of the messages sent to the data warehouse, numbered from 1 in the order
    /// they are registered; remembers the status-complete message so readers can stop there.
    /// </summary>
    internal sealed class MessageSequenceLog
    {
        private readonly object _lock = new object();
        private readonly List<IdMessageBase> _messages = new List<IdMessageBase>();

        public int? GameCompleteMessageId { get; private set; }

        public int LastSequenceId()
        {
            lock (_lock)
            {
                return _messages.Count;
            }
        }

        public void RegisterMessage(IdMessageBase message)
        {
            lock (_lock)
            {
                message.MessageId = _messages.Count + 1;
                _messages.Add(message);

                if (message is ActionMessage action && action.ActionType == ActionType.Status && action.SubType == ActionSubtype.Complete)
                {
                    GameCompleteMessageId = action.MessageId;
                }
            }
        }

        /// <summary>
        /// Messages fromSequenceId through toSequenceId (or the last one), both inclusive; empty
        /// when fromSequenceId is past the end.
        /// </summary>
        public IdMessageBase[] GetMessagesBySequenceId(int fromSequenceId, int? toSequenceId)
        {
            Guard.ArgumentGreaterThan(fromSequenceId, 0, nameof(fromSequenceId));

            lock (_lock)
            {
                var last = toSequenceId ?? _messages.Count;
                if (fromSequenceId > _messages.Count || fromSequenceId > last)
                {
                    return new IdMessageBase[0];
                }

                return _messages.GetRange(fromSequenceId - 1, last - fromSequenceId + 1).ToArray();
            }
        }
    }
}
