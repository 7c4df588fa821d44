namespace QuadeTra.LiveStats.RemoteDataStore.Client.Exceptions
{
    /// <summary>
    /// Raised for HTTP 500 from the data store.
    /// </summary>
    public sealed class InternalServerException : RemoteDataStoreClientException
    {
        public InternalServerException(string message) : base(message)
        {

        }
    }
}
