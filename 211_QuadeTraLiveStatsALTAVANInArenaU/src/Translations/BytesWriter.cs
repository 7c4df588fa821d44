/*
 * Builds a byte buffer in memory by appending ASCII text, CRLF line breaks, booleans, zero padding
 * and little-endian 16- or 32-bit integers to one MemoryStream, in the order the write methods are
 * called. GetBytes returns everything written so far, and Dispose releases the stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Translations
{
    public class BytesWriter : IDisposable
    {
        private readonly MemoryStream stream;

        public BytesWriter()
        {
            stream = new MemoryStream();
        }

        /// <summary>
        /// ToArray copies the whole stream content, whatever the current position, so it can be
        /// called again between writes.
        /// </summary>
        public byte[] GetBytes()
        {
            return stream.ToArray();
        }

        /// <summary>
        /// Pads with emptyFill to totalLength and then cuts any longer text down to it, so "AB"
        /// with length 4 gives "AB  " and "ABCDEF" gives "ABCD". Non-ASCII characters are encoded
        /// as '?'.
        /// </summary>
        public void WriteString(string data, int totalLength, char emptyFill = ' ')
        {
            var bytes = Encoding.ASCII.GetBytes(data.PadRight(totalLength, emptyFill));
            WriteBytes(bytes, totalLength);
        }

        public void WriteString(string data)
        {
            WriteBytes(Encoding.ASCII.GetBytes(data));
        }

        public void WriteCrlf()
        {
            WriteString("\r\n");
        }

        public void WriteCrlf(int count)
        {
            for (var i = 0; i < count; i++)
                WriteCrlf();
        }

        /// <summary>
        /// The cast truncates toward zero, so 3.9 is written as 3.
        /// </summary>
        public void WriteAsShort(double number)
        {
            var bytes = BitConverter.GetBytes((short)number);
            ReverseIfBigEndian(bytes);
            WriteBytes(bytes);
        }
        
        /// <summary>
        /// BitConverter gives a single byte, 1 for true and 0 for false.
        /// </summary>
        public void WriteBool(bool bit)
        {
            var bytes = BitConverter.GetBytes(bit);
            WriteBytes(bytes);
        }

        /// <summary>
        /// In an unchecked context, values outside the short range wrap: 70000 is written as 4464.
        /// </summary>
        public void WriteAsShort(int number)
        {
            var bytes = BitConverter.GetBytes((short)number);
            ReverseIfBigEndian(bytes);
            WriteBytes(bytes);
        }

        public void WriteAllAsShort(IEnumerable<int> numbers)
        {
            foreach (var number in numbers)
                WriteAsShort(number);
        }

        /// <summary>
        /// Fill with 0 to the <paramref name="total"/> 
        /// if <paramref name="numbers"/> is smaller then <paramref name="total"/>
        /// </summary>
        public void WriteAllAsShortAndFillEmpty(IEnumerable<int> numbers, int total)
        {
            // Pads or truncates the sequence to exactly total values: {5, 7} with total 4 writes
            // 5, 7, 0, 0.
            foreach (var number in numbers
                .Concat(Enumerable.Repeat(0, total))
                .Take(total))
            {
                WriteAsShort(number);
            }
        }

        public void WriteAsInt(int number)
        {
            var bytes = BitConverter.GetBytes(number);
            ReverseIfBigEndian(bytes);
            WriteBytes(bytes);
        }

        public void WriteEmpty()
        {
            WriteEmpty(1);
        }

        public void WriteEmpty(int count)
        {
            stream.Write(new byte[count], 0, count);
        }

        public void WriteBytes(byte[] bytes)
        {
            stream.Write(bytes, 0, bytes.Length);
        }

        private void WriteBytes(byte[] bytes, int totalLength)
        {
            var lengthToWrite = Math.Min(bytes.Length, totalLength);
            stream.Write(bytes, 0, lengthToWrite);

            var emptyCount = totalLength - lengthToWrite;

            if (totalLength > 0)
                WriteEmpty(emptyCount);
        }

        /// <summary>
        /// Keeps the output little-endian on every platform: 258 is written as 02 01.
        /// </summary>
        private static void ReverseIfBigEndian(byte[] bytes)
        {
            if (!BitConverter.IsLittleEndian)
                Array.Reverse(bytes);
        }

        public void Dispose()
        {
            stream?.Dispose();
        }
    }
}
