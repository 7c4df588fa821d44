/*
 * Builds the game-notes section from a parameterless GameNotes model. It writes the header and
 * then each note as a string, with no count before the notes.
 */
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak.Models;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.Publishing;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak
{
    public static class PakGameNotesTranslator
    {
        public static byte[] Translate()
        {
            var gameNotes = new GameNotes();
            var bytesWriter = new BytesWriter();

            bytesWriter.WriteString(gameNotes.Header);
            foreach (var note in gameNotes.Notes)
            {
                bytesWriter.WriteString(note);
            }

            return bytesWriter.GetBytes();
        }
    }
}
