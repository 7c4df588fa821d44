/*
 * The writing side of a byte stream: Write takes count bytes of buffer from offset.
 */
namespace QuadeTra.LiveStats.Utils.IO
{
    public interface IByteWriter
    {
        void Write(byte[] buffer, int offset, int count);
    }
}
