/*
 * Marks a rally as closed; it carries no data of its own.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Rally;

[DataContract]
public sealed class RallyClosedEvent : VolleyballEvent
{
    public RallyClosedEvent()
    {
    }
}
