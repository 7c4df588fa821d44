/*
 * Payload-free event marking a drive as deleted; unlike GameActionDeletedEvent, it implements no
 * cancellation interface.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Drive
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class DriveDeletedEvent : AmericanFootballEvent
    {
        public DriveDeletedEvent()
        {
        }
    }
}
