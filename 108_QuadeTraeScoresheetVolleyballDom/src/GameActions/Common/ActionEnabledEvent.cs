/*
 * Event marking an action as enabled; it carries no data of its own.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Common;

[DataContract]
public sealed class ActionEnabledEvent : VolleyballEvent
{
}
