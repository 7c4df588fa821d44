namespace QuadeTra.LiveStats.GameServer
{
    public static class Constants
    {
        public static class HeartbeatMetadata
        {
            /// <summary>
            /// Heartbeat metadata key that reports master status.
            /// </summary>
            public const string IsMaster = "IsMaster";
        }
    }
}
