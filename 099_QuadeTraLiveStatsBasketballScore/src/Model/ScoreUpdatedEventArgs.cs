/*
 * Mutable event data that carries both teams' scores for a score update.
 */
namespace QuadeTra.LiveStats.Basketball.ScoreboardInterface.Model;

public class ScoreUpdatedEventArgs : EventArgs
{
  public int Team1Score { get; set; }
  public int Team2Score { get; set; }
}
