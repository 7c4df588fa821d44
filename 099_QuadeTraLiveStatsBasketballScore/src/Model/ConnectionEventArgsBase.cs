/*
 * Abstract base for connection event data that carries the scoreboard interface type. IpAddress is
 * set only by the two-argument constructor and stays null with the type-only one.
 */
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;

namespace QuadeTra.LiveStats.Basketball.ScoreboardInterface.Model;

public abstract class ConnectionEventArgsBase : EventArgs
{
  public ScoreboardInterfaceType Type { get; }
  public string? IpAddress { get; }

  protected ConnectionEventArgsBase(ScoreboardInterfaceType type)
  {
    Type = type;
  }

  protected ConnectionEventArgsBase(ScoreboardInterfaceType type, string ipAddress)
  {
    Type = type;
    IpAddress = ipAddress;
  }
}
