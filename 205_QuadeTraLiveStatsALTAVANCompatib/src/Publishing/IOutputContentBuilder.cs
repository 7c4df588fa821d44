/*
 * Declares a builder that converts a Game into its output content as raw bytes.
 */
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing
{
    public interface IOutputContentBuilder
    {
        byte[] BuildOutputContent(Game game);
    }
}
