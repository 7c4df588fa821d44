/*
 * Holds no state: the constructor takes a fixture id but keeps nothing from it.
 */
namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak
{
    public class GameContext
    {
        public GameContext(string fixtureId)
        {
        }
    }
}
