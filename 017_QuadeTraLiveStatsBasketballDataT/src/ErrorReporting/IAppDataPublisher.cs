/*
 * Declares an asynchronous contract for publishing a data stream under a name and description.
 */
namespace QuadeTra.LiveStats.Basketball.DataTransfer.ErrorReporting
{
    using System.IO;
    using System.Threading.Tasks;

    public interface IAppDataPublisher
    {
        Task Publish(Stream data, string name, string description);
    }
}
