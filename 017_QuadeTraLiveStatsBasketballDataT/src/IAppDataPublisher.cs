/*
 * Asynchronously publishes a data stream under a given name and description.
 */
using System.IO;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Basketball.DataTransfer
{
    public interface IAppDataPublisher
    {
        Task Publish(Stream data, string name, string description);               
    }
}
