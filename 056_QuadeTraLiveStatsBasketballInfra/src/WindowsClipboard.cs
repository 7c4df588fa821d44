using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace QuadeTra.LiveStats.Basketball.Infrastructure
{
    /// <summary>
    /// Reads the Unicode text of the Windows clipboard. Another program may hold the clipboard open, so
    /// opening it is tried up to the given number of times, waiting the given milliseconds between tries;
    /// when it cannot be opened or holds no text the result is an empty string.
    /// </summary>
    internal static class WindowsClipboard
    {
        private const uint UnicodeTextFormat = 13;

        public static string GetText(int attempts, int delayMilliseconds)
        {
            for (var attempt = 0; attempt < attempts; attempt++)
            {
                if (OpenClipboard(IntPtr.Zero))
                {
                    try
                    {
                        var handle = GetClipboardData(UnicodeTextFormat);
                        if (handle == IntPtr.Zero)
                        {
                            return string.Empty;
                        }

                        var pointer = GlobalLock(handle);
                        try
                        {
                            return pointer == IntPtr.Zero ? string.Empty : Marshal.PtrToStringUni(pointer) ?? string.Empty;
                        }
                        finally
                        {
                            GlobalUnlock(handle);
                        }
                    }
                    finally
                    {
                        CloseClipboard();
                    }
                }

                Thread.Sleep(delayMilliseconds);
            }

            return string.Empty;
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool OpenClipboard(IntPtr owner);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool CloseClipboard();

        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr GetClipboardData(uint format);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr GlobalLock(IntPtr handle);

        [DllImport("kernel32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GlobalUnlock(IntPtr handle);
    }
}
