/*
 * Defines how a Game is turned into the raw bytes of one output format.
 */
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing
{
    public interface IOutputContentBuilder
    {
        byte[] BuildOutputContent(Game game);
    }
}
