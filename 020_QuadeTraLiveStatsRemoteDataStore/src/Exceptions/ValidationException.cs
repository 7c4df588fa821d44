namespace QuadeTra.LiveStats.RemoteDataStore.Client.Legacy.Exceptions
{
    /// <summary>
    /// Raised when a BadRequest carries the base error code (the store's answer to a failed validation).
    /// </summary>
    public class ValidationException : RemoteDataStoreClientException
    {
        public ValidationException(string message) : base(message)
        {
            
        }
    }
}
