/*
 * Client callback delivering an updated scoreboard model for one fixture identifier.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Scoreboard
{
    public interface IScoreboardHubClient
    {
        void OnScoreboardUpdated(string fixtureId, ScoreboardViewModel scoreboard);
    }
}
