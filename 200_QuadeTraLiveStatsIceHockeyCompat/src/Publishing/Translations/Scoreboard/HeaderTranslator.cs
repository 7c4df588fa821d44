/*
 * Builds the message header: an STX byte (0x02), reserved space, a four-digit version and the
 * four-digit size of the content block that follows.
 */
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.Publishing;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Scoreboard
{
    public static class HeaderTranslator
    {
        private const byte Stx = 0x02;

        public static byte[] Translate(int followingDataBlockSize)
        {
            const int versionNumber = 1;
            var bytesWriter = new BytesWriter();

            bytesWriter.WriteBytes(new[] { Stx });
            bytesWriter.WriteEmpty(3); // Reserved fields, placeholder
            bytesWriter.WriteString(versionNumber.ToString("D4"));
            // D4 zero-pads to at least four digits, so 357 becomes "0357". A size above 9999 gives
            // a longer field.
            bytesWriter.WriteString(followingDataBlockSize.ToString("D4"));
            bytesWriter.WriteEmpty(4); // Reserved fields, placeholder

            return bytesWriter.GetBytes();
        }
    }
}
