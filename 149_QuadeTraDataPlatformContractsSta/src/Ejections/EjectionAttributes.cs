/*
 * Ejection payload with no members beyond the inherited IsCompleted flag.
 */
using QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Common;

namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Ejections
{
    public sealed class EjectionAttributes : AttributesBase;
}
