/*
 * Client callback receiving the updated scoreboard for a fixture identified by its id.
 */
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Basketball.Hubs.Scoreboard
{
    public interface IScoreboardHubClient
    {
        Task OnScoreboardUpdated(string fixtureId, ScoreboardViewModel scoreboard);
    }
}
