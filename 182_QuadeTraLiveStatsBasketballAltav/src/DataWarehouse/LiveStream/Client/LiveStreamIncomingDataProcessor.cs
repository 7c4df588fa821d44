using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.Client
{
    /// <summary>
    /// Splits CRLF-delimited JSON text into whole messages and carries a trailing partial message
    /// into the next call.
    /// </summary>
    internal class LiveStreamIncomingDataProcessor
    {
        private string messageLeftOver;

        // Keeps the bytes of a character cut off at the end of one read for the next one.
        private readonly Decoder decoder = Encoding.UTF8.GetDecoder();

        private readonly object sync = new object();

        public IEnumerable<string> Proccess(byte[] data, int bytesCountToRead)
        {
            var recievedMessages = ReadRecievedMessages(data, bytesCountToRead);
            // An empty result leaves any held leftover in place for the next chunk.
            if (recievedMessages.Count > 0)
            {
                lock (sync)
                {
                    EnsureFirstMessageIsComplete(recievedMessages);
                    EnsureLastMessageIsComplete(recievedMessages);
                }
            }
            return recievedMessages;
        }

        /// <summary>
        /// Drops a fragment held from a closed connection, so the next connection's first message
        /// is not joined to it.
        /// </summary>
        public void ClearLeftOver()
        {
            lock (sync)
            {
                messageLeftOver = string.Empty;
            }
        }

        private List<string> ReadRecievedMessages(byte[] data, int bytesCountToRead)
        {
            var chars = new char[decoder.GetCharCount(data, 0, bytesCountToRead)];
            return new string(chars, 0, decoder.GetChars(data, 0, bytesCountToRead, chars, 0))
                .Replace("\0", "")
                .Split(new[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries)
                .Select(m => m.Trim('\r', '\n')).Where(m => m.Length > 0).ToList();
        }

        private void EnsureLastMessageIsComplete(List<string> recievedMessages)
        {
            if (recievedMessages.Count == 0)
            {
                return;
            }

            var lastMessage = recievedMessages[recievedMessages.Count - 1];
            // A message is treated as complete when it ends in "}" and its braces balance, with no
            // full JSON check, so one cut right after an inner "}" is still held.
            if (!lastMessage.EndsWith("}") || lastMessage.Count(c => c == '{') != lastMessage.Count(c => c == '}'))
            {
                messageLeftOver = lastMessage;
                recievedMessages.Remove(lastMessage);
            }
        }

        private void EnsureFirstMessageIsComplete(List<string> recievedMessages)
        {
            var firstMessage = recievedMessages[0];
            if (!string.IsNullOrWhiteSpace(messageLeftOver))
            {
                recievedMessages[0] = messageLeftOver + firstMessage;
            }
            else if (!firstMessage.StartsWith("{"))
            {
                // A fragment with no stored leftover cannot be rebuilt, so it is discarded.
                recievedMessages.Remove(firstMessage);
            }
            // Cleared after every non-empty batch. The last-message check then runs and may store
            // the new trailing fragment.
            messageLeftOver = string.Empty;
        }
    }
}
