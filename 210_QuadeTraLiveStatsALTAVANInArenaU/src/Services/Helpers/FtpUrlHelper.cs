namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Services.Helpers
{
    using System;

    public static class FtpUrlHelper
    {
        private const string FtpUrlPrefix = "ftp://";

        /// <summary>
        /// Requires a non-empty URL; an empty string throws when its last character is read.
        /// </summary>
        public static string AdjustFtpUrl(string url)
        {
            // ensure end insert a trailing slash - as required by the FTP web-client
            var lastIndex = url.Length - 1;
            if (url[lastIndex] != '/')
            {
                url += '/';
            }

            if (url.Length < FtpUrlPrefix.Length)
            {
                // does not long enough to contain the FTP prefix
                return FtpUrlPrefix + url;
            }

            var urlPrefix = url.Substring(0, FtpUrlPrefix.Length);
            if (!string.Equals(urlPrefix, FtpUrlPrefix, StringComparison.InvariantCultureIgnoreCase))
            {
                url = FtpUrlPrefix + url;
            }

            return url;
        }
    }
}
