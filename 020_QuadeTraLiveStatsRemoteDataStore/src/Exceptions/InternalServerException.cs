/*
 * Thrown for HTTP 500 responses, with the store's message or a generic status description.
 */
namespace QuadeTra.LiveStats.RemoteDataStore.Client.Legacy.Exceptions
{
    public class InternalServerException : RemoteDataStoreClientException
    {
        public InternalServerException(string message) : base(message)
        {
            
        }
    }
}
