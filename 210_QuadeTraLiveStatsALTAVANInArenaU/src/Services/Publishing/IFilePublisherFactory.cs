/*
 * Creates an IFilePublisher for the given output connection.
 */
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Domain.OutputConnections;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Services.Publishing
{
    public interface IFilePublisherFactory
    {
        IFilePublisher CreateFilePublisher(OutputConnection outputConnection);
    }
}
