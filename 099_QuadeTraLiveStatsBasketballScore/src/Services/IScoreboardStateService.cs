/*
 * Contract for managing a fixture's scoreboard connection. It reports status, connects from stored
 * settings or from an explicit type, bot number and address, disconnects with or without resetting
 * the stored settings, and reads those settings.
 */
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;
using QuadeTra.LiveStats.LocalStorage.LiveScoreboard;

namespace QuadeTra.LiveStats.Basketball.ScoreboardInterface.Services;

public interface IScoreboardStateService : IDisposable
{
  ConnectionStatus GetCurrentConnectionStatus();
  void Connect(string fixtureId, string? externalIpAddress);
  void SetAndConnect(string fixtureId, ScoreboardInterfaceType type, int botNumber, string? externalIpAddress = null, int? port = null);
  void Disconnect(string fixtureId);
  void DisconnectAndReset(string fixtureId);
  LiveScoreboardSettings? GetScoreboardSettings(string fixtureId);
}
