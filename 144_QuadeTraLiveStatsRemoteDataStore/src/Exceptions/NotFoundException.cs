namespace QuadeTra.LiveStats.RemoteDataStore.Client.Exceptions
{
    /// <summary>
    /// Raised for HTTP 404 on calls that do not turn NotFound into null.
    /// </summary>
    public sealed class NotFoundException : RemoteDataStoreClientException
    {
        public NotFoundException(string message) : base(message)
        {

        }
    }
}
