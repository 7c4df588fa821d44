/*
 * Play-by-play message holding an array of actions, which is empty by default.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.TvFeed;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
    [DataContract]
    [KnownType(typeof(PlayByPlayAction))]
    [MessageType("playbyplay")]
    public class PlayByPlayMessage : MessageBase
    {
        [DataMember(Name = "actions")]
        public PlayByPlayAction[] Actions { get; set; }

        public PlayByPlayMessage()
        {
            Actions = new PlayByPlayAction[0];
        }

        /// <summary>
        /// Clone gives the copy a new array, but CopyTo puts the same PlayByPlayAction objects in
        /// it. Changing an action through either message therefore changes it in both.
        /// </summary>
        public PlayByPlayMessage Clone()
        {
            var msg = (PlayByPlayMessage) MemberwiseClone();

            msg.Actions = new PlayByPlayAction[Actions.Length];
            Actions.CopyTo(msg.Actions, 0);

            return msg;
        }
    }
}
