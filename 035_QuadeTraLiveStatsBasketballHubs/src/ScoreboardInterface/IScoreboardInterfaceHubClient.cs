/*
 * Asynchronous client callbacks for scoreboard interface connection status, disconnection
 * messages, score updates and per-team score mismatches.
 */
using QuadeTra.LiveStats.Basketball.Hubs.ScoreboardInterface.Model;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Basketball.Hubs.ScoreboardInterface
{
    public interface IScoreboardInterfaceHubClient
    {
        Task OnScoreboardInterfaceConnectionStatusChanged(
            ScoreboardInterfaceResultModel scoreboardInterfaceResultModel);

        Task OnScoreboardInterfaceDisconnecting(string message);

        Task OnScoreboardInterfaceScoreUpdated(ScoreModel scoreModel);

        /// <summary>
        /// The mismatch callbacks are separate for each team and carry no data, so a client must
        /// keep its own per-team state between the Start and Stop calls.
        /// </summary>
        Task OnScoreboardScoresTeam1MismatchStart();

        Task OnScoreboardScoresTeam2MismatchStart();

        Task OnScoreboardScoresTeam1MismatchStop();

        Task OnScoreboardScoresTeam2MismatchStop();
    }
}
