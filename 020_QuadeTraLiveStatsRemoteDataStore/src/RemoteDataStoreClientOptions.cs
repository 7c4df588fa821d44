namespace QuadeTra.LiveStats.RemoteDataStore.Client.Legacy
{
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// The options class for the remote data store client.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class RemoteDataStoreClientOptions
    {
        /// <summary>
        /// Gets or sets the RDS client API key.
        /// </summary>
        public string ApiKey { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether hash check is enforced.
        /// </summary>
        public bool IsHashCheckEnforced { get; set; }
    }
}
