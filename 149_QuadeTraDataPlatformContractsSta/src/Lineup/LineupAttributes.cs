/*
 * Lineup payload: an array of participant IDs, each marked as a starter or not. The array is null
 * until assigned.
 */
using QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Common;

namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Lineup
{
    public sealed class LineupAttributes : AttributesBase
    {
        public LineupParticipant[] Lineup { get; set; }
    }

    public sealed class LineupParticipant
    {
        public string Id { get; set; }
        public bool IsStarter { get; set; }
    }
}
