/*
 * Declares a contract for writing application data into a stream the caller supplies.
 */
namespace QuadeTra.LiveStats.Basketball.DataTransfer.ErrorReporting
{
    using System.IO;

    public interface IAppDataPackager
    {
        void Pack(Stream toStream);
    }
}
