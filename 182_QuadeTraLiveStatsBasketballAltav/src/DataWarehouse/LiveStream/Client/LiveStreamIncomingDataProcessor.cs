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

        private List<string> ReadRecievedMessages(byte[] data, int bytesCountToRead)
        {
            // A multi-byte UTF-8 character split across reads is decoded as replacement characters
            // here.
            return Encoding.UTF8.GetString(data, 0, bytesCountToRead)
                .Replace("\0", "")
                .Split(new[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        private void EnsureLastMessageIsComplete(List<string> recievedMessages)
        {
            if (recievedMessages.Count == 0)
            {
                return;
            }

            var lastMessage = recievedMessages[recievedMessages.Count - 1];
            // A message is treated as complete by checking only its last character, with no full
            // JSON check.
            if (!lastMessage.EndsWith("}"))
            {
                messageLeftOver = lastMessage;
                recievedMessages.Remove(lastMessage);
            }
        }

        private void EnsureFirstMessageIsComplete(List<string> recievedMessages)
        {
            var firstMessage = recievedMessages[0];
            if (!firstMessage.StartsWith("{"))
            {
                // A fragment with no stored leftover cannot be rebuilt, so it is discarded.
                if (!string.IsNullOrWhiteSpace(messageLeftOver))
                {
                    recievedMessages[0] = messageLeftOver + firstMessage;
                }
                else
                {
                    recievedMessages.Remove(firstMessage);
                }
            }
            // Cleared after every non-empty batch. The last-message check then runs and may store
            // the new trailing fragment.
            messageLeftOver = string.Empty;
        }
    }
}
