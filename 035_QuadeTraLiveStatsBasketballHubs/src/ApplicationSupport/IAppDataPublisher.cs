/*
 * Contract for publishing a named data stream together with either a plain description or a full
 * error report.
 */
using System.IO;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Basketball.Hubs.ApplicationSupport
{
    public interface IAppDataPublisher
    {
        Task Publish(Stream data, string name, string description);
        Task Publish(Stream data, string name, Report report);
    }
}
