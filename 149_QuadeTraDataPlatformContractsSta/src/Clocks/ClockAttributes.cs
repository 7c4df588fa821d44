/*
 * Clock payload: a non-nullable status that defaults to Unknown when unset, and an optional
 * IsFromDevice flag.
 */
using QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Common;

namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Clocks
{
    public sealed class ClockAttributes : AttributesBase
    {
        public ClockStatus Status { get; set; }
        public bool? IsFromDevice { get; set; }
    }
}
