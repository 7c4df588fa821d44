/*
 * Contract with a single Get method that returns clipboard text as a string.
 */
namespace QuadeTra.LiveStats.Basketball.Hubs.ApplicationSupport
{
    public interface IClipboardTextProvider
    {
        string Get();
    }
}
