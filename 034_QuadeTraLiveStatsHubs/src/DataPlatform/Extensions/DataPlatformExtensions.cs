/*
 * Translates the data platform's connection status enum into the hub model's enum, which has the
 * same three states.
 */
using QuadeTra.LiveStats.Hubs.DataPlatform.Models;

namespace QuadeTra.LiveStats.Hubs.DataPlatform.Extensions;

public static class DataPlatformExtensions
{
    public static DataPlatformConnectionStatus ToHubModel(this QuadeTra.LiveStats.DataPlatform.Models.ConnectionStatus value)
    {
        // Any value outside the three known members, such as a cast integer that matches no
        // member, throws ArgumentOutOfRangeException carrying that value instead of being mapped
        // silently.
        return value switch
        {
            QuadeTra.LiveStats.DataPlatform.Models.ConnectionStatus.Connected => DataPlatformConnectionStatus.Connected,
            QuadeTra.LiveStats.DataPlatform.Models.ConnectionStatus.Connecting => DataPlatformConnectionStatus.Connecting,
            QuadeTra.LiveStats.DataPlatform.Models.ConnectionStatus.Disconnected => DataPlatformConnectionStatus.Disconnected,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null),
        };
    }
}
