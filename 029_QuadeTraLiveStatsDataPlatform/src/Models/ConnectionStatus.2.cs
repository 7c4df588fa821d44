/*
 * Three connection states, with Connecting between Disconnected and Connected; the default value
 * is Disconnected.
 */
namespace QuadeTra.LiveStats.DataPlatform.Models;

public enum ConnectionStatus
{
    Disconnected,
    Connecting,
    Connected
}
