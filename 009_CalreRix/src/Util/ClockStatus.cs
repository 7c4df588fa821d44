/*
 * Struct used only to hold three string constants; None is the empty string.
 */
namespace CalreRix.Util
{
    public struct ClockStatus
    {
        public const string None = "";
        public const string Running = "Running";
        public const string Stopped = "Stopped";
    };
}
