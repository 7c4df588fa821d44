/*
 * Reads the primary screen's width and height in pixels from user32 GetSystemMetrics. Each
 * property access makes a fresh native call, which works only on Windows.
 */
using System.Runtime.InteropServices;

namespace QuadeTra.LiveStats.Configuration.System.Windows;

public static class ScreenSizeProvider
{
    private static class Win32
    {
        public enum SystemMetric
        {
            SM_CXSCREEN = 0,
            SM_CYSCREEN = 1
        }

        [DllImport("user32.dll")]
        public static extern int GetSystemMetrics(SystemMetric smIndex);
    }

    public static int PrimaryScreenWidth =>
        Win32.GetSystemMetrics(Win32.SystemMetric.SM_CXSCREEN);

    public static int PrimaryScreenHeight =>
        Win32.GetSystemMetrics(Win32.SystemMetric.SM_CYSCREEN);
}
