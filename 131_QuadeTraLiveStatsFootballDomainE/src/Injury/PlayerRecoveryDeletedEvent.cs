/*
 * Deletion event for a player recovery action; it adds no members to its base.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Injury;

[DataContract]
public class PlayerRecoveryDeletedEvent : GameActionDeletedEvent
{
}
