/*
 * Contract that yields IP address strings for hosts on the local network.
 */
namespace QuadeTra.LiveStats.Basketball.ScoreboardInterface;

public interface IIpsProvider
{
  IEnumerable<string> GetIpsInLan();
}
