/*
 * Abstract base for events that add a game action, placing the new action relative to another one
 * through Position.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events
{
    [DataContract]
    public abstract class GameActionInsertedEventDto : GameActionEventDto
    {
        /// <summary>
        /// A struct, so it is never null; an unset value means action id 0 with the default order.
        /// </summary>
        [DataMember(Name = "position")]
        public GameActionRelativePositionDto Position { get; set; }
        
        public GameActionInsertedEventDto()
        { }

        protected GameActionInsertedEventDto(string fixtureId, int gameActionId, GameActionRelativePositionDto position) : base(fixtureId, gameActionId)
        {
            Position = position;
        }
    }
}
