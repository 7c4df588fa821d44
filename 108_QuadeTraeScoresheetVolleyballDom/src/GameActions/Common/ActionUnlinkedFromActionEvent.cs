/*
 * Event with no data members of its own beyond those inherited from VolleyballEvent.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Common
{
    [DataContract]
    public class ActionUnlinkedFromActionEvent : VolleyballEvent
    {
        public ActionUnlinkedFromActionEvent()
        { }
    }
}
