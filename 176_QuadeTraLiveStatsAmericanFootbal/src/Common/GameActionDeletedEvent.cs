/*
 * Payload-free event for a deleted game action, also typed as the shared canceled-action event
 * interface.
 */
using QuadeTra.LiveStats.DataContracts.Events;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Common
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class GameActionDeletedEvent : AmericanFootballEvent, IGameActionCanceledEvent
    {
        public GameActionDeletedEvent()
        {
        }
    }
}
