/*
 * Creates a file publisher for each output connection passed in.
 */
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Output;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Publishing
{
    public interface IFilePublisherFactory
    {
        IFilePublisher CreateFilePublisher(OutputConnection outputConnection);
    }
}
