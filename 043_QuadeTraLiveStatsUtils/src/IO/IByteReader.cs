/*
 * The reading side of a byte stream: Read takes a buffer, an offset and a count.
 */
namespace QuadeTra.LiveStats.Utils.IO
{
    public interface IByteReader
    {
        int Read(byte[] buffer, int offset, int count);
    }
}
