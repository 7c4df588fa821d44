/*
 * Shared date-time format giving ISO 8601-style date and time to whole seconds, with no offset.
 */
namespace QuadeTra.LiveStats.DataPlatform.Constants;

public static class FormatConstants
{
    public static class DateTime
    {
        public const string Default = "yyyy-MM-ddTHH:mm:ss";
    }
}
