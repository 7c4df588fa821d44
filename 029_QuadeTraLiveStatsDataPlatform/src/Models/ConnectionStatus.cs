/*
 * Connection status values with explicit numbers: Down is 0 and Up is 2.
 */
namespace QuadeTra.LiveStats.DataPlatform.Models;

public enum ConnectionStatus
{
    Down = 0,
    Up = 2
}
