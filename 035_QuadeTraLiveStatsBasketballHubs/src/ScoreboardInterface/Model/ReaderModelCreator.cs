/*
 * Turns stored scoreboard reader settings plus a connection status into the matching reader model
 * for clients. The reader's interface type selects the branch, and the settings object must have
 * the runtime type that branch expects. The listening flag is derived from the connection status.
 */
using System;
using LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;

namespace QuadeTra.LiveStats.Basketball.Hubs.ScoreboardInterface.Model
{
  public static class ReaderModelCreator
  {
    /// <summary>
    /// Network readers whose IP address equals this constant get the ScoreLink model instead of the
    /// network model, and their address is not copied.
    /// </summary>
    private const string ScoreLinkAddress = "127.0.0.1";

    public static ReaderModelBase Create(ScoreboardReaderSettingsBase reader, ConnectionStatus connectionStatus)
    {
      // Only Connected counts as listening; every other status gives false.
      var isListening = connectionStatus == ConnectionStatus.Connected;

      switch (reader.ScoreboardInterfaceType)
      {
        case QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models.ScoreboardInterfaceType.ZalviMexNetwork:
          if (reader is ZalviMexNetworkScoreboardReaderSettings settings)
          {
            return settings.IpAddress == ScoreLinkAddress ? new ZalvimexScoreLinkReaderModel
            {
              IsListening = isListening,
              ConnectionStatus = connectionStatus
            } : new ZalvimexNetworkReaderModel
            {
              IpAddress = settings.IpAddress,
              IsListening = isListening,
              ConnectionStatus = connectionStatus
            };
          }
          // If the interface type and the runtime type of the settings disagree, ArgumentException
          // is thrown.
          throw new ArgumentException("Unexpected reader settings type", nameof(reader));

        case QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models.ScoreboardInterfaceType.ZalviMexCloud:
          if (reader is ZalviMexCloudScoreboardReaderSettings cloudSettings)
          {
            return new ZalvimexCloudReaderModel
            {
              BotNumber = cloudSettings.BotNumber,
              IsListening = isListening,
              ConnectionStatus = connectionStatus
            };
          }
          throw new ArgumentException("Unexpected reader settings type", nameof(reader));

        // Any other interface type throws, including ZalviMexUsb, which this method only produces
        // through the network branch.
        default: throw new ArgumentOutOfRangeException();
      }
    }
  }
}
