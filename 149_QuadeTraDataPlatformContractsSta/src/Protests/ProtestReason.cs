/*
 * Protest reasons, with Unknown as the zero default and a separate Other member.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Protests
{
    public enum ProtestReason
    {
        Unknown,
        Scorekeeping,
        Timekeeping,
        ShotClock,
        Other
    }
}
