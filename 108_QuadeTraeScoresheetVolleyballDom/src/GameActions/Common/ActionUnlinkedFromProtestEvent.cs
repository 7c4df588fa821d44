using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Common
{
    /// <summary>
    /// Event raised when an action is unlinked from a protest
    /// </summary>
    [DataContract]
    public class ActionUnlinkedFromProtestEvent : VolleyballEvent
    {
        public ActionUnlinkedFromProtestEvent() : base()
        {
        }
    }
}
