/*
 * A game message saying the match is starting on time; it only fixes the message type.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.GameMessages
{
    [DataContract]
    public class MatchStartingOnTimeMessageViewModel : GameMessageViewModel
    {
        public override GameMessageType MessageType
        {
            get { return GameMessageType.StartingOnTime; }
        }
    }
}
