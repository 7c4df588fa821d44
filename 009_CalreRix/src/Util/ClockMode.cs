/*
 * Struct used only to hold three char constants: colon, period and 'P'.
 */
namespace CalreRix.Util
{
    public struct ClockMode
    {
        public const char Normal = ':';
        public const char Decimals = '.';
        public const char PlayClock = 'P';
    };
}
