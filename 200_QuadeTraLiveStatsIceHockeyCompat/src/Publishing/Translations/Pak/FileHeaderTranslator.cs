/*
 * Builds a fixed-layout header: the game-info size, then the play-by-play size, each written
 * through WriteAsInt, followed by a block of 6 * 4 = 24 empty positions from WriteEmpty, all
 * returned as one byte array.
 */
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.Publishing;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak
{
    public static class FileHeaderTranslator
    {
        public static byte[] Translate(
            int gameInfoSize,
            int playByPlaySize)
        {
            var bytesWriter = new BytesWriter();

            bytesWriter.WriteAsInt(gameInfoSize);
            bytesWriter.WriteAsInt(playByPlaySize);
            bytesWriter.WriteEmpty(6 * 4);

            return bytesWriter.GetBytes();
        }
    }
}
