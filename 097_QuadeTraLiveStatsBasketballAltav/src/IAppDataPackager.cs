/*
 * Contract for writing packaged application data into a caller-supplied stream.
 */
using System.IO;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataTransfer
{
    public interface IAppDataPackager
    {
        void Pack(Stream toStream);
    }
}
