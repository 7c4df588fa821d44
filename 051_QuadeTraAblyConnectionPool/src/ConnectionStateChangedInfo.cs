using IO.Ably.Realtime;

namespace QuadeTra.Ably.ConnectionPool
{
    public class ConnectionStateChangedInfo
    {
        /// <summary>
        /// Used by the per-channel publisher so the receiver knows which channel's connection
        /// changed.
        /// </summary>
        public ConnectionStateChangedInfo(string channelName, ConnectionStateChange state)
        {
            ChannelName = channelName;
            State = state;
        }

        /// <summary>
        /// Leaves ChannelName null, for connections not tied to one channel.
        /// </summary>
        public ConnectionStateChangedInfo(ConnectionStateChange state)
        {
            State = state;
        }

        public string ChannelName { get; }

        /// <summary>
        /// Information about the change, including the reason why the state was reached.
        /// </summary>
        public ConnectionStateChange State { get; }
    }
}
