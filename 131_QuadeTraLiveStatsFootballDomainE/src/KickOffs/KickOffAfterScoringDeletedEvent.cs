/*
 * Deletion event for a kick-off-after-scoring action; it adds no members beyond its base.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.KickOffs;

[DataContract]
public class KickOffAfterScoringDeletedEvent : GameActionDeletedEvent
{
}
