/*
 * Contract for writing a package of application data to a stream.
 */
using System.IO;

namespace QuadeTra.LiveStats.Basketball.DataTransfer
{
    public interface IAppDataPackager
    {
        void Pack(Stream toStream);
    }
}
