/*
 * Contract for reading a fixture's score from a feed. It raises an event when the score updates
 * and separate start and stop events when each team's scores mismatch.
 */
using QuadeTra.LiveStats.Basketball.ScoreboardInterface.Model;
using QuadeTra.LiveStats.Basketball.ScoreCalculation.Models;

namespace QuadeTra.LiveStats.Basketball.ScoreboardInterface;

public interface IScoreboardInterfaceScoreProvider
{
  Score GetScoreFromFeed(string fixtureId);
  event EventHandler<ScoreUpdatedEventArgs> ScoreUpdated;

  event EventHandler<EventArgs> ScoresMismatchTeam1Started;
  event EventHandler<EventArgs> ScoresMismatchTeam1Stopped;
  event EventHandler<EventArgs> ScoresMismatchTeam2Started;
  event EventHandler<EventArgs> ScoresMismatchTeam2Stopped;
}
