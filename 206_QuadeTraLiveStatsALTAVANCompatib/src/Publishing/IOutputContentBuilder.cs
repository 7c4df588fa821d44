using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Soccer.Publishing
{
    /// <summary>
    /// Turns a fixture's game state into the encoded bytes to publish.
    /// </summary>
    public interface IOutputContentBuilder
    {
        byte[] BuildOutputContent(string fixtureKey, XmlGame game);

        /// <summary>
        /// Builds a "LiveStatsService messageversion 0" game. This produces incomplete data and hence
        /// should only be used for stats that build on the in-game data (not the entire game's history).
        /// </summary>
        byte[] BuildOutputContent(string fixtureKey);
    }
}
