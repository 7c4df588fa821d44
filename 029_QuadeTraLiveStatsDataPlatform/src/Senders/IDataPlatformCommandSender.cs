/*
 * Sends raw bytes for a fixture asynchronously and reports the outcome as a bool.
 */
namespace QuadeTra.LiveStats.DataPlatform.Senders;

public interface IDataPlatformCommandSender
{
    Task<bool> SendAsync(string fixtureId, byte[] data);
}
