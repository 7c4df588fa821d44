/*
 * Thrown when the store answers with HTTP 403 Forbidden, carrying the store's error message.
 */
namespace QuadeTra.LiveStats.RemoteDataStore.Client.Legacy.Exceptions
{
    public class ForbiddenException : RemoteDataStoreClientException
    {
        public ForbiddenException(string message) : base(message)
        {
            
        }
    }
}
