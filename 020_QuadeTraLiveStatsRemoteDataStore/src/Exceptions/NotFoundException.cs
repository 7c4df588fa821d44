/*
 * Thrown for HTTP 404 unless the call's not-found filter resolves it instead.
 */
namespace QuadeTra.LiveStats.RemoteDataStore.Client.Legacy.Exceptions
{
    public class NotFoundException : RemoteDataStoreClientException
    {
        public NotFoundException(string message) : base(message)
        {
            
        }
    }
}
