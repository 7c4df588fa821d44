/*
 * Identifies a game period by type, number and status; the enums default to Unknown and the number
 * defaults to zero.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Common
{
    public sealed class Period
    {
        public PeriodType Type { get; set; }
        public int Number { get; set; }
        public PeriodStatus Status { get; set; }
    }
}
