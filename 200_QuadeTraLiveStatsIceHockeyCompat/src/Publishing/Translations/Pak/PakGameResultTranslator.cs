/*
 * Writes the game-result section. A GameResult is built from only the finalized flag of the
 * aggregated game info. Its header, completion value and 16 units of padding are then written in
 * that order.
 */
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.GameInfo;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak.Models;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.Publishing;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak
{
    public static class PakGameResultTranslator
    {
        public static byte[] Translate(GameInfoValue gameInfoValue)
        {
            var gameResult = new GameResult(gameInfoValue.IsFinalized);
            var bytesWriter = new BytesWriter();

            bytesWriter.WriteString(gameResult.Header);
            bytesWriter.WriteAsShort(gameResult.GameCompleted);
            bytesWriter.WriteEmpty(16);
            return bytesWriter.GetBytes();
        }
    }
}
