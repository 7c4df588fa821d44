using System;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Helpers
{
    public static class FtpUrlHelper
    {
        private const string FtpUrlPrefix = "ftp://";

        public static string AdjustFtpUrl(string url)
        {
            // Normalize to make sure the slash is at the end
            if (url[url.Length - 1] != '/')
            {
                url += "/";
            }

            if (url.Length < FtpUrlPrefix.Length)
            {
                return FtpUrlPrefix + url;
            }

            // Any url starting with "ftp://", in any case, is left unprefixed.
            if (!string.Equals(
                url.Substring(0, FtpUrlPrefix.Length),
                FtpUrlPrefix,
                StringComparison.InvariantCultureIgnoreCase))
            {
                url = FtpUrlPrefix + url;
            }

            return url;
        }
    }
}
