/*
 * Connects a basketball scoreboard reader for a fixture and keeps the fixture's stored scoreboard
 * settings in step with what was connected. SetAndConnect builds reader settings from the
 * interface type, the bot number and the injected ScoreboardConfig, hands them to the controller
 * and connects. Only after that does it write the clock type, bot number and address to the
 * settings repository. Connect reads those stored values back to repeat the connection, so the two
 * form a round trip. DisconnectAndReset stops the reader and stores Manual with no bot number.
 */
using QuadeTra.LiveStats.Basketball.LocalStorage;
using QuadeTra.LiveStats.Basketball.ScoreboardInterface.Model;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.ModelActivator.Sports;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Output.Sports;
using QuadeTra.LiveStats.LocalStorage.LiveScoreboard;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.Basketball.ScoreboardInterface.Services;

public sealed class ScoreboardStateService : IScoreboardStateService, IDisposable
{
  private readonly ILogger<ScoreboardStateService> _logger;
  private readonly IScoreboardInterfaceController<BasketballScoreboardModel> _scoreboardInterfaceController;
  private readonly ILiveScoreboardSettingsRepository _scoreboardSettingsRepository;
  private readonly ScoreboardConfig _config;

  public ScoreboardStateService(
    ILogger<ScoreboardStateService> logger,
    IScoreboardInterfaceController<BasketballScoreboardModel> scoreboardInterfaceController,
    ILiveScoreboardSettingsRepository scoreboardSettingsRepository,
    IOptions<ScoreboardConfig> options)
  {
    _logger = logger;
    _scoreboardInterfaceController = scoreboardInterfaceController;
    _scoreboardSettingsRepository = scoreboardSettingsRepository;
    // The config is read once here and reused for every connection this instance makes.
    _config = options.Value;
  }

  public ConnectionStatus GetCurrentConnectionStatus()
  {
    return _scoreboardInterfaceController.ConnectionStatus;
  }

  /// <summary>
  /// Reconnects from stored settings. A Cloud clock with a bot number connects to the cloud, and a
  /// Local clock with a bot number connects over the network to the address the caller passes; the
  /// stored IpAddress is not read. Anything else, including having no stored settings, only logs.
  /// Errors, including those SetAndConnect rethrows, are logged and not passed on.
  /// </summary>
  public void Connect(string fixtureId, string externalIpAddress)
  {
    var settings = _scoreboardSettingsRepository.Get(fixtureId);
    try
    {
      if (settings?.Type == (int)ClockType.Cloud && settings?.BotNumber is not null)
      {
        // No address is passed, so GetServerUrl picks the configured cloud URL.
        SetAndConnect(fixtureId, ScoreboardInterfaceType.ZalviMexCloud, (int)settings.BotNumber);
      }
      else if (settings?.Type == (int)ClockType.Local && settings?.BotNumber is not null)
      {
        // A null or empty address here falls back to the configured local URL.
        SetAndConnect(fixtureId, ScoreboardInterfaceType.ZalviMexNetwork, (int)settings.BotNumber, externalIpAddress);
      }
      else
      {
        _logger.LogInformation("No connection to scoreboard. Scoreboard settings are not set. FixtureId: {FixtureId}",
                               fixtureId);
      }
    }
    catch (Exception ex)
    {
      _logger.LogError(ex, "Error while connecting to scoreboard. FixtureId: {FixtureId}", fixtureId);
    }
  }

  /// <summary>
  /// The port is not used for the reader settings; it only shapes the address string stored in the
  /// repository.
  /// </summary>
  public void SetAndConnect(string fixtureId,
                            ScoreboardInterfaceType type,
                            int botNumber,
                            string? externalIpAddress = null,
                            int? port = null)
  {
    try
    {
      var settings = CreateScoreboardReaderSettings(type, botNumber, externalIpAddress);

      _scoreboardInterfaceController.SetScoreboardReader(fixtureId, new BasketballScoreboardModelActivator(), settings);
      _scoreboardInterfaceController.Connect();
    }
    catch (Exception ex)
    {
      _logger.LogError(ex, "Error while connecting to scoreboard. FixtureId: {FixtureId}", fixtureId);
      // Rethrowing skips the repository update below, so settings are stored only after the
      // controller accepted the reader and connected.
      throw;
    }

    var portString = port is null ? string.Empty : $":{port}";
    var externalIpAddressToStore = string.IsNullOrEmpty(externalIpAddress)
      ? string.Empty
      : externalIpAddress + portString;
    // Storing the translated clock type lets a later Connect repeat this connection. A type that
    // translates to Manual will not be reconnected.
    UpdateRepository(fixtureId, Translate(type), botNumber, externalIpAddressToStore);
  }

  /// <summary>
  /// Controller errors are logged and swallowed, so callers such as DisconnectAndReset continue
  /// afterwards.
  /// </summary>
  public void Disconnect(string fixtureId)
  {
    try
    {
      _scoreboardInterfaceController.Disconnect(DisconnectingReason.UserForced);
    }
    catch (Exception ex)
    {
      _logger.LogError(ex, "Error while disconnecting from scoreboard. FixtureId: {FixtureId}", fixtureId);
    }
  }

  public void DisconnectAndReset(string fixtureId)
  {
    Disconnect(fixtureId);
    // Runs even if disconnecting failed. Manual with no bot number makes Connect skip this
    // fixture, and the omitted address sets the stored IpAddress to null.
    UpdateRepository(fixtureId, ClockType.Manual, null);
  }

  public LiveScoreboardSettings? GetScoreboardSettings(string fixtureId)
  {
    return _scoreboardSettingsRepository.Get(fixtureId);
  }

  /// <summary>
  /// Loads the fixture's settings or starts a new record for it, then overwrites all three
  /// connection fields. No old value is kept, even when an argument is null.
  /// </summary>
  private void UpdateRepository(string fixtureId,
                                ClockType type,
                                int? botNumber,
                                string? externalIpAddress = null)
  {
    var scoreboardSettings = _scoreboardSettingsRepository.Get(fixtureId) ?? new LiveScoreboardSettings
    {
      FixtureId = fixtureId
    };
    scoreboardSettings.Type = (int)type;
    scoreboardSettings.BotNumber = botNumber;
    scoreboardSettings.IpAddress = externalIpAddress;
    _scoreboardSettingsRepository.Store(scoreboardSettings);
  }


  /// <summary>
  /// Only the type, server URL and bot number vary per call. Port, user name, token, delay and
  /// channel come from configuration for every type.
  /// </summary>
  private ScoreboardReaderSettings CreateScoreboardReaderSettings(ScoreboardInterfaceType type,
                                                                  int botNumber,
                                                                  string? externalIpAddress = null)
  {
    var serverUrl = GetServerUrl(type, externalIpAddress);
    return new ScoreboardReaderSettings(
      type,
      serverUrl,
      _config.ZalvimexPortNumber,
      _config.ZalvimexUserName,
      _config.ZalvimexToken,
      botNumber,
      _config.ZalvimexDelay,
      _config.ZalvimexChannel);
  }

  /// <summary>
  /// Every type other than the cloud, including the network and USB types, uses the given address,
  /// falling back to the configured local URL when it is null or empty.
  /// </summary>
  private string GetServerUrl(ScoreboardInterfaceType type, string? externalIpAddress = null)
  {
    var serverUrl = type switch
    {
      ScoreboardInterfaceType.ZalviMexCloud => _config.ZalvimexCloudUrl,
      _ => string.IsNullOrEmpty(externalIpAddress) ? _config.ZalvimexLocalUrl : externalIpAddress
    };
    return serverUrl;
  }

  /// <summary>
  /// The network and USB types both map to Local, so a USB connection is reconnected later as the network type.
  /// </summary>
  private static ClockType Translate(ScoreboardInterfaceType type)
  {
    // Any type not listed here is stored as Manual.
    var result = type switch
    {
      ScoreboardInterfaceType.ZalviMexCloud => ClockType.Cloud,
      ScoreboardInterfaceType.ZalviMexNetwork => ClockType.Local,
      ScoreboardInterfaceType.ZalviMexUsb => ClockType.Local,
      _ => ClockType.Manual
    };
    return result;
  }

  public void Dispose()
  {
    // Disposing the service also disposes the controller it was given.
    _scoreboardInterfaceController.Dispose();
  }
}
