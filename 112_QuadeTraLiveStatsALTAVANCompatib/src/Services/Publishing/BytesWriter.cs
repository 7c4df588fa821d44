/*
 * Builds a binary record in memory by appending fixed-width ASCII text, single bytes, 16- and
 * 32-bit integers and zero padding, then returns it all from GetBytes. Integers are written
 * little-endian whatever the machine's byte order, and the range-checked writers throw instead of
 * truncating.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.Publishing {
  public class BytesWriter : IDisposable {
    private readonly MemoryStream stream;

    public BytesWriter() {
      this.stream = new MemoryStream();
    }

    public byte[] GetBytes() {
      return this.stream.ToArray();
    }

    /// <summary>
    /// Pads or cuts the text to exactly totalLength bytes: "AB" with length 4 and fill ' ' writes
    /// "AB  ", while "ABCDEF" writes "ABCD".
    /// </summary>
    public void WriteString(string data, int totalLength, char emptyFill) {
      if (data == null)
        data = string.Empty;

      var bytes = System.Text.Encoding.ASCII.GetBytes(data.PadRight(totalLength, emptyFill));
      this.WriteBytes(bytes, totalLength);
    }

    public void WriteString(string data) {
      this.WriteBytes(System.Text.Encoding.ASCII.GetBytes(data ?? string.Empty));
    }

    /// <summary>
    /// A null value is written as zero.
    /// </summary>
    public void WriteAsByte(int? data) {
      this.WriteAsByte(data ?? 0);
    }

    public void WriteAsByte(int data) {
      if (data < byte.MinValue || data > byte.MaxValue)
        throw new ArgumentOutOfRangeException(nameof(data), string.Format("Number is out of range [{0};{1}]", byte.MinValue, byte.MaxValue));
      this.WriteBytes(new[] {(byte) data});
    }

    /// <summary>
    /// Only the low byte of the character is kept.
    /// </summary>
    public void WriteChar(char data) {
      this.WriteBytes(new[] {(byte) data});
    }

    public void WriteCrlf() {
      this.WriteString("\r\n");
    }

    public void WriteCrlf(int count) {
      for (var i = 0; i < count; i++)
        this.WriteCrlf();
    }

    /// <summary>
    /// BitConverter gives one byte per bool, 1 or 0.
    /// </summary>
    public void WriteBool(bool bit) {
      this.WriteBytes(BitConverter.GetBytes(bit));
    }

    /// <summary>
    /// Reverses the caller's array in place, so the first value lands in the highest used bit; for
    /// eight values {true, then seven false} this writes 0x80. More than eight values do not fit
    /// the one-byte target.
    /// </summary>
    public void WriteBoolArrayToOneByte(bool[] bits) {
      Array.Reverse(bits);
      var bytes = new byte[1];
      var bitArray = new BitArray(bits);
      bitArray.CopyTo(bytes, 0);
      this.WriteBytes(bytes);
    }

    /// <summary>
    /// The double is cast without a range check, dropping any fraction: 3.9 becomes 3.
    /// </summary>
    public void WriteAsShort(double number) {
      var bytes = BitConverter.GetBytes((short) number);
      ReverseIfBigEndian(bytes);
      this.WriteBytes(bytes);
    }

    public void WriteAsShort(int? number) {
      this.WriteAsShort(number ?? 0);
    }

    public void WriteAsShort(int number) {
      if (number < short.MinValue || number > short.MaxValue)
        throw new ArgumentOutOfRangeException(nameof(number), string.Format("Number is out of range [{0};{1}]", short.MinValue, short.MaxValue));
      var bytes = BitConverter.GetBytes((short) number);
      ReverseIfBigEndian(bytes);
      this.WriteBytes(bytes);
    }

    public void WriteAllAsShort(IEnumerable<int> numbers) {
      foreach (var number in numbers)
        this.WriteAsShort(number);
    }

    /// <summary>
    /// Writes exactly total shorts, padding with zeros or cutting extra values: {5,6} with total 4
    /// writes 5, 6, 0, 0.
    /// </summary>
    public void WriteAllAsShortAndFillEmpty(IEnumerable<int> numbers, int total) {
      foreach (var number in numbers.Concat(Enumerable.Repeat(0, total)).Take(total))
        this.WriteAsShort(number);
    }

    public void WriteAsInt(int number) {
      var bytes = BitConverter.GetBytes(number);
      ReverseIfBigEndian(bytes);
      this.WriteBytes(bytes);
    }
    
    public void WriteEmpty() {
      this.WriteEmpty(1);
    }

    public void WriteEmpty(int count) {
      this.stream.Write(new byte[count], 0, count);
    }

    public void WriteBytes(params byte[] bytes) {
      this.stream.Write(bytes, 0, bytes.Length);
    }

    /// <summary>
    /// Writes at most totalLength bytes, then zero bytes for any shortfall.
    /// </summary>
    private void WriteBytes(byte[] bytes, int totalLength) {
      var length = Math.Min(bytes.Length, totalLength);
      this.stream.Write(bytes, 0, length);

      var emptyBytesToWrite = totalLength - length;
      if (totalLength > 0)
        this.WriteEmpty(emptyBytesToWrite);
    }

    private static void ReverseIfBigEndian(byte[] bytes) {
      if (!BitConverter.IsLittleEndian)
        Array.Reverse(bytes);
    }

    public void Dispose() {
      this.stream?.Dispose();
    }
  }
}
