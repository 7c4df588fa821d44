/*
 * Holds the game-result section tag and a completion flag that is 1 when the game is finalized and
 * 0 otherwise.
 */
namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak.Models
{
    public class GameResult
    {
        public GameResult(bool isGameFinalized)
        {
            GameCompleted = (short)(isGameFinalized ? 1 : 0);
        }

        public string Header => "GARESULT";

        public short GameCompleted { get; }
    }
}
