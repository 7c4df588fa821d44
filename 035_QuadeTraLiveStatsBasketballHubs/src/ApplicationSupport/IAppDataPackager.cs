/*
 * Contract for writing packaged application data into a caller-supplied stream.
 */
using System.IO;

namespace QuadeTra.LiveStats.Basketball.Hubs.ApplicationSupport
{
    public interface IAppDataPackager
    {
        void Pack(Stream toStream);
    }
}
