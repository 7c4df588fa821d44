/*
 * Contract that exposes the current fixture's id, which may be null, and a remote flag.
 */
namespace QuadeTra.LiveStats.Basketball.ScoreboardInterface;

public interface IActiveFixtureProvider
{
  string? FixtureId { get; }
  bool IsRemote { get; }
}
