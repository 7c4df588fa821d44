/*
 * Checks that a string is an absolute http or https URL and only then hands it to the
 * operating-system shell to open. Other schemes and relative paths are ignored without error.
 */
using System;
using System.Diagnostics;

namespace QuadeTra.LiveStats.Football.Hubs.ApplicationSupport
{
    public static class WebUtils
    {
        public static bool IsValidWebUrl(string url)
        {
            return Uri.TryCreate(url , UriKind.Absolute , out Uri webUrlAddress)
                && ((webUrlAddress.Scheme == Uri.UriSchemeHttp) || (webUrlAddress.Scheme == Uri.UriSchemeHttps));
        }
           
        public static void OpenBrowser(string url)
        {
            if (IsValidWebUrl(url) == false)
                return;

            Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
        }
    }
}
