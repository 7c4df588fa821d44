/*
 * Registers participation at a game time.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Participation
{
    [DataContract]
    public sealed class ParticipationRegisteredEventDto : GameActionEventDto
    {
        [DataMember(Name = "gameTime")]
        public required GameActionTimeInfoDto GameTime { get; set; }

        public ParticipationRegisteredEventDto()
        {
        }

        /// <summary>
        /// GameTime is required and this constructor does not declare that it sets required
        /// members, so callers must still set GameTime in an object initializer, e.g. new
        /// ParticipationRegisteredEventDto(f, 4) { GameTime = t }.
        /// </summary>
        public ParticipationRegisteredEventDto(string fixtureId, int gameActionId) 
            : base(fixtureId, gameActionId)
        {
        }
    }
}
