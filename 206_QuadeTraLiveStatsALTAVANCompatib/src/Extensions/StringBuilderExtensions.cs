/*
 * Helpers for building fixed-width text records: runs of blanks or zeros, padded fields and
 * two-digit numbers.
 */
using System.Text;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Soccer.Extensions
{
    public static class StringBuilderExtensions
    {
        public static void AppendBlank(this StringBuilder builder, int length)
        {
            builder.Append(' ', length);
        }

        public static void AppendZeros(this StringBuilder builder, int length)
        {
            builder.Append('0', length);
        }

        public static void AppendRightAligned(this StringBuilder builder, string data, int length)
        {
            // PadLeft never truncates, so data longer than the width is appended whole and widens
            // the field.
            builder.Append(data.PadLeft(length));
        }

        public static void AppendLeftAligned(this StringBuilder builder, string data, int length)
        {
            builder.Append(data.PadRight(length));
        }

        public static void AppendTwoDigitNumber(this StringBuilder builder, int data)
        {
            // D2 gives at least two digits: 7 becomes "07", 123 stays "123".
            builder.AppendFormat("{0:D2}", data);
        }
    }
}
