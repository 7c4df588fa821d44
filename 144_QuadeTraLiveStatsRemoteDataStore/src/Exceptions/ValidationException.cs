namespace QuadeTra.LiveStats.RemoteDataStore.Client.Exceptions
{
    /// <summary>
    /// Raised for a BadRequest whose error code reports a failed validation.
    /// </summary>
    public sealed class ValidationException : RemoteDataStoreClientException
    {
        public ValidationException(string message) : base(message)
        {

        }
    }
}
