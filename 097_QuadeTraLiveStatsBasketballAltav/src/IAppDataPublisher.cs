/*
 * Contract for asynchronously publishing a data stream under a name and description.
 */
using System.IO;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataTransfer
{
    public interface IAppDataPublisher
    {
        Task Publish(Stream data, string name, string description);
    }
}
