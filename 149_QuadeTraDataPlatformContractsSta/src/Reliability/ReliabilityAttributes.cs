/*
 * Reliability payload: a non-nullable IsReliable flag that is false by default, and an array of
 * reason strings that starts null.
 */
using QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Common;

namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Reliability
{
    public sealed class ReliabilityAttributes : AttributesBase
    {
        public bool IsReliable { get; set; }
        public string[] Reasons { get; set; }
    }
}
