/*
 * Contract that tries to map an IP string to a hostname, reporting success through its boolean
 * result.
 */
namespace QuadeTra.LiveStats.Basketball.ScoreboardInterface;

public interface IHostnameResolver
{
  bool TryResolveHostname(string ip, out string? hostname);
}
