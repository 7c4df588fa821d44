namespace QuadeTra.LiveStats.RemoteDataStore.Client.Legacy
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Options for connecting to the remote data store.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class RemoteDataStoreConnectionOptions
    {
        /// <summary>
        /// Gets or sets the remote data store endpoint.
        /// </summary>
        public string Endpoint { get; set; }

        /// <summary>
        /// Gets or sets the SDK client request timeout.
        /// </summary>
        public TimeSpan? RequestTimeout { get; set; }
    }
}
