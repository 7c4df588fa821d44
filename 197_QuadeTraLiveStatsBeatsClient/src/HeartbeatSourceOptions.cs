using System;
using QuadeTra.LiveStats.Beats.DataContracts;

namespace QuadeTra.LiveStats.Beats.Client
{
    /// <summary>
    /// <see cref="HeartbeatSource"/> configuration options.
    /// </summary>
    public class HeartbeatSourceOptions
    {
        /// <summary>
        /// Gets or sets source node type.
        /// </summary>
        public NodeType? NodeType { get; set; }

        /// <summary>
        /// Gets or sets source ID.
        /// </summary>
        public string SourceId { get; set; }

        /// <summary>
        /// Gets or sets heartbeat interval.
        /// </summary>
        public TimeSpan Period { get; set; }

        /// <summary>
        /// Gets or sets heartbeat expiration time.
        /// </summary>
        public TimeSpan Expiration { get; set; }

        /// <summary>
        /// Gets or sets the stop timeout.
        /// </summary>
        public TimeSpan StopTimeout { get; set; }
    }
}
