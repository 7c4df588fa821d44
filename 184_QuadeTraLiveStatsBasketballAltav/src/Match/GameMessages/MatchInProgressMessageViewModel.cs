/*
 * A game message marking the match as in progress; it adds no data of its own.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.GameMessages
{
    [DataContract]
    public class MatchInProgressMessageViewModel : GameMessageViewModel
    {
        public override GameMessageType MessageType
        {
            get { return GameMessageType.InProgress; }
        }
    }
}
