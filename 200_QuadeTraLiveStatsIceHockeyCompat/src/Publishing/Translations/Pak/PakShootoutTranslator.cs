/*
 * Writes the shootout section from a parameterless Shootout model. It writes the header, the
 * record count, then for each shot the team indicator, shooter jersey, one unit of padding and the
 * result. The output depends only on what that model's constructor supplies.
 */
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak.Models;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.Publishing;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak
{
    public static class PakShootoutTranslator
    {
        public static byte[] Translate()
        {
            var bytesWriter = new BytesWriter();
            var shootout = new Shootout();

            bytesWriter.WriteString(shootout.Header);
            bytesWriter.WriteAsShort(shootout.NumberOfRecords);

            foreach (var shot in shootout.Shots)
            {
                bytesWriter.WriteAsShort(shot.TeamAdvantage);
                bytesWriter.WriteString(shot.ShooterJerseyNumber);
                bytesWriter.WriteEmpty(1);
                bytesWriter.WriteAsShort(shot.Result);
            }

            return bytesWriter.GetBytes();
        }
    }
}
