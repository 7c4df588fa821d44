namespace QuadeTra.LiveStats.RemoteDataStore.Client.Legacy.Exceptions
{
    /// <summary>
    /// Raised when a BadRequest carries the ValidationFailed error code.
    /// </summary>
    public class ValidationException : RemoteDataStoreClientException
    {
        public ValidationException(string message) : base(message)
        {
            
        }
    }
}
