namespace QuadeTra.LiveStats.Beats.Client
{
    /// <summary>
    /// <see cref="HeartbeatClient"/> configuration options.
    /// </summary>
    public class HeartbeatClientOptions
    {
        /// <summary>
        /// Gets or sets Heartbeat API endpoint URL.
        /// </summary>
        public string Endpoint { get; set; }

        /// <summary>
        /// Gets or sets the Heartbeat API key.
        /// </summary>
        public string ApiKey { get; set; }
    }
}
