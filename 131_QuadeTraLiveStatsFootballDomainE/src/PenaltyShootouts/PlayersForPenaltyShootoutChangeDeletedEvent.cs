/*
 * Deletion event for a shootout players-change action, adding no members to its base.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.PenaltyShootouts;

[DataContract]
public class PlayersForPenaltyShootoutChangeDeletedEvent : GameActionDeletedEvent
{
}
