/*
 * Produces the closing block: a one-byte array holding the ASCII end-of-text control code 3, kept
 * in the Etx constant.
 */
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.Publishing;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Scoreboard
{
    public static class TrailerTranslator
    {
        private const byte Etx = (byte)3;

        public static byte[] Translate()
        {
            var bytesWriter = new BytesWriter();
            bytesWriter.WriteBytes(new[] { Etx });
            return bytesWriter.GetBytes();
        }
    }
}
