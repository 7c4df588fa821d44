/*
 * Holds shared string constants: the timestamp format used for log output, and the storage entry
 * names for the saved clock offset and the last sync time.
 */
namespace QuadeTra.LiveStats.Synchronization.Time;

public static class Constants
{
    public static class DateTimeOffsetFormat
    {
        // Used in user facing logs
        // See https://learn.microsoft.com/en-us/dotnet/standard/base-types/standard-date-and-time-format-strings
        public const string Default = "yyyy-MM-ddTHH:mm:ss.fffffffZ";

        /// <summary>
        /// HubsFormat aliases Default, so editing Default also changes this format.
        /// </summary>
        public const string HubsFormat = Default;
    }

    public static class DatabaseEntryNames
    {
        public const string LastSavedOffsetEntryName = "LocalTimeOffset";
        public const string LastSyncedAtTimestampEntryName = "LastSyncedTimeAt";
    }
}
