/*
 * Wraps a local game in a document whose Id is the game's fixture id, which LiteDB uses as the
 * document key; Translate maps null to null.
 */
using QuadeTra.LiveStats.LocalStorage.LocalGames;

namespace QuadeTra.LiveStats.LocalStorage.LiteDB.LocalGames
{
    public class LocalGameEntry<T> where T : LocalGameBase
    {
        public string Id { get; set; }

        public T LocalGame { get; set; }

        public static LocalGameEntry<T> Translate(T localGame) =>
            localGame == null
                ? null
                : new LocalGameEntry<T> {Id = localGame.FixtureId, LocalGame = localGame};
    }
}
