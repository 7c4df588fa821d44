namespace QuadeTra.LiveStats.DesktopBase
{
    /// <summary>
    /// Constants for <see cref="QuadeTraLiveStatsBootstrapper"/>.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Name of the HTTP client component used by the remote data store.
        /// </summary>
        public const string RemoteDataStoreHttpClientComponentName = "RemoteDataStoreHttpClient";

        /// <summary>
        /// 1048576 = 1024 * 1024 bytes, one mebibyte.
        /// </summary>
        public static class Hub
        {
            /// <summary>
            /// Megabyte message size in bytes
            /// </summary>
            public const int MegabyteMessageSize = 1048576;
        }

        /// <summary>
        /// Index of each value within the secrets, one fixed position per index; indexes 1 to 5
        /// must not overlap.
        /// </summary>
        public static class Secret
        {
            /// <summary>
            /// Error Report Secret access key index.
            /// </summary>
            public const int ErrorReportAccessKeyIndex = 1;

            /// <summary>
            /// Error Report Secret secret key index.
            /// </summary>
            public const int ErrorReportSecretKeyIndex = 2;

            /// <summary>
            /// Error Report Secret region index.
            /// </summary>
            public const int ErrorReportRegionIndex = 3;

            /// <summary>
            /// Error Report Secret bucket index.
            /// </summary>
            public const int ErrorReportBucketIndex = 4;

            /// <summary>
            /// Secret key index for webapi.
            /// </summary>
            public const int WebapiKeyIndex = 5;
        }

        /// <summary>
        /// The heartbeat is sent every 10 seconds and stays valid for 10 seconds, so the next beat
        /// arrives as the last one expires, with no margin between them.
        /// </summary>
        public static class GameHost
        {
            public const int GameControllerHeartbeatPuleRateInSeconds = 10;

            public const int GameControllerHeartbeatValidForInSeconds = 10;

            /// <summary>
            /// The value is in milliseconds, so 1 is a one millisecond timeout.
            /// </summary>
            public const int RebootstrapRequestTimeoutInMilliseconds = 1;
        }

        /// <summary>
        /// Limits in megabytes and core counts; each minimum is half of or equal to its recommended
        /// value, for example 500 and 1000 MB of free memory.
        /// </summary>
        public static class SystemComplianceEvaluator
        {
            // if Total memory drops below this value, a specific notification about it should be displayed
            public const int MinimumTotalMemoryMb = 1000;

            // if Total memory drops below this value, a general notification about unexpected hardware should be displayed
            public const int RecommendedTotalMemoryMb = 2000;

            // if Free memory drops below this value, the app has to rebootstrap. All game should be closed at this point
            public const int MinimumFreeMemoryMb = 500;

            // if Free memory drops below this value, a specific notification about it should be displayed
            public const int RecommendedFreeMemoryMb = 1000;

            // if Free disk space drops below this value, the app has to rebootstrap. All game should be closed at this point
            public const int MinimumFreeDiskSpaceMb = 1000;

            /// <summary>
            /// Cores and logical processors are counted separately: at least 2 cores, with 4
            /// logical processors recommended.
            /// </summary>
            public const int MinimumNumberOfCores = 2;

            public const int RecommendedNumberOfLogicalProcessors = 4;
        }
    }
}
