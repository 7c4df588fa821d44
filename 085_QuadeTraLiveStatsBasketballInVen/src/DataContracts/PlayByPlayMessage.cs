/*
 * Wraps a batch of play-by-play actions as the "playbyplay" message, starting with an empty array.
 */
using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
{
    [DataContract]
    [KnownType(typeof(PlayByPlayAction))]
    [MessageType("playbyplay")]
    public class PlayByPlayMessage : MessageBase
    {
        public PlayByPlayMessage()
        {
            Actions = Array.Empty<PlayByPlayAction>();
        }

        [DataMember(Name = "actions")]
        public PlayByPlayAction[] Actions { get; set; }

        public PlayByPlayMessage Clone()
        {
            var clone = (PlayByPlayMessage) MemberwiseClone();
            // A null Actions stays null in the clone. Otherwise the array is new, but Array.Copy
            // fills it with the same PlayByPlayAction objects, so editing an action through the
            // clone also changes the original.
            if (Actions != null)
            {
                clone.Actions = new PlayByPlayAction[Actions.Length];
                Array.Copy(Actions, clone.Actions, Actions.Length);
            }
            return clone;
        }
    }
}
