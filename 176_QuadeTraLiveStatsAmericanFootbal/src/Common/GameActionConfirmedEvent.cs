/*
 * Marker event with no payload of its own, signalling that a game action was confirmed.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Common
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class GameActionConfirmedEvent : AmericanFootballEvent
    {
        public GameActionConfirmedEvent()
        {
        }
    }
}
