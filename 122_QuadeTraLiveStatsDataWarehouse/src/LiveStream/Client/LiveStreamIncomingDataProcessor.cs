using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace QuadeTra.LiveStats.DataWarehouse.LiveStream.Client;

/// <summary>
/// Rejoins JSON messages split across reads. It assumes each message starts with "{" and ends with
/// "}", and keeps at most one partial fragment between calls.
/// </summary>
internal sealed class LiveStreamIncomingDataProcessor
{
    private readonly object _sync = new object();
    private string _messageLeftOver;

    // Keeps the bytes of a character cut off at the end of one read for the next one.
    private readonly Decoder _decoder = Encoding.UTF8.GetDecoder();

    public IEnumerable<string> Process(byte[] data, int bytesCountToRead)
    {
        var result = ReadReceivedMessages(data, bytesCountToRead);
        if (result.Count == 0)
            return result;

        lock (_sync)
        {
            EnsureFirstMessageIsComplete(result);
            EnsureLastMessageIsComplete(result);
        }

        return result;
    }

    /// <summary>
    /// Drops a fragment held from a closed connection, so the next connection's first message is
    /// not joined to it.
    /// </summary>
    public void ClearLeftOver()
    {
        lock (_sync)
            _messageLeftOver = string.Empty;
    }

    private List<string> ReadReceivedMessages(byte[] data, int bytesCountToRead)
    {
        // NUL characters are removed, a separator cut between reads is trimmed and empty pieces
        // dropped, so a read that is only separators gives no messages and leaves any leftover
        // untouched.
        var chars = new char[_decoder.GetCharCount(data, 0, bytesCountToRead)];
        var receivedMessages = new string(chars, 0, _decoder.GetChars(data, 0, bytesCountToRead, chars, 0)).Replace("\0", "")
                                      .Split(new[] {"\r\n"}, StringSplitOptions.RemoveEmptyEntries)
                                      .Select(m => m.Trim('\r', '\n'))
                                      .Where(m => m.Length > 0)
                                      .ToList();
        return receivedMessages;
    }

    private void EnsureLastMessageIsComplete(List<string> receivedMessages)
    {
        if (receivedMessages.Count == 0)
            return;

        var lastMessage = receivedMessages[receivedMessages.Count - 1];
        // A final piece not ending in "}", or with more "{" than "}" (cut right after an inner
        // "}"), is treated as cut off and held for the next read.
        if (lastMessage.EndsWith("}") && lastMessage.Count(c => c == '{') == lastMessage.Count(c => c == '}'))
            return;

        _messageLeftOver = lastMessage;
        receivedMessages.Remove(lastMessage);
    }

    private void EnsureFirstMessageIsComplete(List<string> receivedMessages)
    {
        var firstMessage = receivedMessages[0];
        // A stored leftover is continued by the first piece, even one that starts with "{". A
        // leading fragment with no stored leftover cannot be rebuilt and is discarded.
        if (!string.IsNullOrWhiteSpace(_messageLeftOver))
            receivedMessages[0] = _messageLeftOver + firstMessage;
        else if (!firstMessage.StartsWith("{"))
            receivedMessages.Remove(firstMessage);
        // Cleared before EnsureLastMessageIsComplete runs, which may store a new fragment.
        _messageLeftOver = string.Empty;
    }
}
