/*
 * Contract that tries to find a score hub's IP address, reporting success through its boolean
 * result.
 */
namespace QuadeTra.LiveStats.Basketball.ScoreboardInterface;

public interface IScoreboardDiscoveryService
{
  bool TryGetScoreHubIp(out string? ipAddress);
}
