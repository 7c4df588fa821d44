/*
 * Thrown by the client when a BadRequest response carries the archiving error code.
 */
namespace QuadeTra.LiveStats.RemoteDataStore.Client.Legacy.Exceptions
{
    public class ArchivingInProgressException : RemoteDataStoreClientException
    {
        public ArchivingInProgressException(string message) : base(message)
        {
            
        }
    }
}
