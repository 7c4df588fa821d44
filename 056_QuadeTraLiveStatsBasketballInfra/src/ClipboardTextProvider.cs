/*
 * Returns clipboard text through WindowsClipboard.GetText on Windows, and an empty string on every
 * other platform.
 */
using QuadeTra.LiveStats.Basketball.Hubs.ApplicationSupport;
using System.Runtime.InteropServices;

namespace QuadeTra.LiveStats.Basketball.Infrastructure
{
    public class ClipboardTextProvider : IClipboardTextProvider
    {
        public string Get()
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                return WindowsClipboard.GetText(10, 100);
            }
            return string.Empty;
        }
    }
}
