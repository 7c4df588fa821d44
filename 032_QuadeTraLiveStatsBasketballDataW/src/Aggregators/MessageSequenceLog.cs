using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.Aggregators;

/// <summary>
/// Messages are numbered from 1 in arrival order, so a message's sequence ID is its list index plus
/// one and IDs never have gaps.
/// </summary>
class MessageSequenceLog
{
    private readonly List<IdMessageBase> _messageSequence;
    public int? MatchCompleteMessageId { get; private set; }

    private readonly object _messageSequenceLock = new object();


    /// <summary>
    /// A MessageSequenceLog maintains a sequence of messages that can be accessed by sequence number.
    /// </summary>
    public MessageSequenceLog()
    {
        _messageSequence = new List<IdMessageBase>();
    }
    /// <summary>
    /// Equals the ID of the newest message, or 0 when the log is empty, because IDs run 1..Count.
    /// </summary>
    public int LastSequenceId
    {
        get
        {
            lock(_messageSequenceLock)
                return _messageSequence.Count;
        }
    }

    /// <summary>
    /// Clear the message sequence log.
    /// </summary>
    public void Clear()
    {
        lock (_messageSequenceLock)
        {
            // Reset together with the list so a cleared log never points at a completion message
            // that no longer exists.
            MatchCompleteMessageId = null;
            _messageSequence.Clear();
        }
    }

    /// <summary>
    /// Return a list of all messages starting from a given sequence ID.
    /// </summary>
    /// <param name="fromSequenceId">A sequence ID starting at 1.</param>
    /// <returns>List of output types with all output from the given sequence ID.</returns>
    public IReadOnlyList<IdMessageBase> GetMessagesBySequenceId(int fromSequenceId)
    {
        // IDs start at 1; a value of 0 would map to index -1 in GetRange below.
        Guard.ArgumentGreaterThan(fromSequenceId, 0, nameof(fromSequenceId));

        lock (_messageSequenceLock)
        {
            var maxSequenceId = _messageSequence.Count;
            // Asking past the end is normal polling and returns an empty list rather than
            // throwing.
            if (fromSequenceId > maxSequenceId)
                return Array.Empty<IdMessageBase>();
            // A copy is returned, so callers can read it outside the lock. Example: with 5
            // messages and fromSequenceId 3, this takes index 2, count 3, giving IDs 3, 4 and 5.
            return _messageSequence.GetRange(fromSequenceId-1, maxSequenceId - fromSequenceId + 1);
        }
    }

    /// <summary>
    /// Add a message to the message sequence log.
    /// </summary>
    /// <param name="message">Message to add.</param>
    public void RegisterMessage(IdMessageBase message)
    {
        lock (_messageSequenceLock)
        {
            // The ID is assigned and the message added under the same lock, so two callers can
            // never get the same ID. Any ID already set on the message is overwritten.
            message.MessageId = _messageSequence.Count + 1;
            _messageSequence.Add(message);

            // A later status-complete message replaces the remembered ID, so this always holds the
            // most recent one.
            if (message is ActionMessage { ActionType: ActionType.Status, SubType: ActionSubtype.Complete } m)
                MatchCompleteMessageId = m.MessageId;
        }
    }
}
