/*
 * Match status payload carrying one non-nullable status, which defaults to Unknown when unset.
 */
using QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Common;

namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.MatchStatusChange
{
    public sealed class MatchStatusChangeAttributes : AttributesBase
    {
        public MatchStatusType Status { get; set; }
    }
}
