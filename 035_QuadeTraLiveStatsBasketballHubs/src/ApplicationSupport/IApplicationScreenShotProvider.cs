/*
 * Contract for capturing the screen and returning it as base64 text.
 */
namespace QuadeTra.LiveStats.Basketball.Hubs.ApplicationSupport
{
    public interface IApplicationScreenShotProvider
    {
        string GetBase64ScreenShot();
    }
}
