/*
 * Builds the game-notes section: four note slots, each an empty text left-padded to 50 spaces and
 * then passed through AppendZeroByteCharacter.
 */
using QuadeTra.LiveStats.IceHockey.Compatibility.Extensions;
namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak.Models
{
    public class GameNotes
    {
        public string Header => "GAMENOTE";
        public string[] Notes { get; }

        public GameNotes()
        {
            string[] notes =
                {
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty
                };
            Notes = new string[4];
            for (int i = 0; i < Notes.Length; i++)
            {
                Notes[i] = GetNote(notes[i]);
            }
        }

        /// <summary>
        /// PadLeft never shortens its input, so an empty note yields exactly 50 spaces.
        /// </summary>
        private static string GetNote(string text) => text.PadLeft(50, ' ').AppendZeroByteCharacter();
    }
}
