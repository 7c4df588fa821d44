/*
 * Marks a face-off's puck as dropped. The get-only PuckDropped is set to true by the only
 * constructor, so every constructed instance reports true.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.FaceOffs
{
    [DataContract(Namespace = EventConstants.EventNamespace)]
    public class FaceOffPuckDroppedEvent : IceHockeyEvent
    {
        public FaceOffPuckDroppedEvent()
        {
            PuckDropped = true;
        }

        [DataMember(Name = "puckDropped")]
        public bool PuckDropped { get; }
    }
}
