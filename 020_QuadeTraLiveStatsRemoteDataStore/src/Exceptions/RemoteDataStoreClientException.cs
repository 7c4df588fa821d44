/*
 * Base of all client errors; also thrown itself for unmapped statuses and error codes.
 */
namespace QuadeTra.LiveStats.RemoteDataStore.Client.Legacy.Exceptions
{
    public class RemoteDataStoreClientException : System.Exception
    {
        public RemoteDataStoreClientException(string message) : base(message)
        {
            
        }
    }
}
