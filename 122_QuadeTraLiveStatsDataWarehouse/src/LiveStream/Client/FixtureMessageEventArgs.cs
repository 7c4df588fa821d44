namespace QuadeTra.LiveStats.DataWarehouse.LiveStream.Client
{
    /// <summary>
    /// Event arguments for Antara client
    /// </summary>
    public sealed class FixtureMessageEventArgs : EventArgs
    {
        /// <summary>
        /// Engine fixture identifier
        /// </summary>
        public string FixtureId { get; }

        /// <summary>
        /// Message id from the engine for this fixture.
        /// </summary>
        public int MessageId { get; }

        public FixtureMessageEventArgs(string fixtureId, int messageId)
        {
            FixtureId = fixtureId;
            MessageId = messageId;
        }
    }
}
