namespace QuadeTra.LiveStats.RemoteDataStore.Client.Exceptions
{
    /// <summary>
    /// Raised for HTTP 403 from the data store.
    /// </summary>
    public sealed class ForbiddenException : RemoteDataStoreClientException
    {
        public ForbiddenException(string message) : base(message)
        {

        }
    }
}
