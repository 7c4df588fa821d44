/*
 * Links a game action, passed to the base, to a free throw by FreeThrowId. Both ids are int and
 * adjacent in the constructor, so argument order matters.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots
{
    [DataContract]
    public sealed class FreeThrowAutoReboundRegisteredEventDto : GameActionEventDto
    {
        [DataMember(Name = "freeThrowId")]
        public int FreeThrowId { get; set; }

        public FreeThrowAutoReboundRegisteredEventDto() { }

        public FreeThrowAutoReboundRegisteredEventDto(
            string fixtureId,
            int gameActionId,
            int freeThrowId) :
            base(fixtureId, gameActionId)
        {
            FreeThrowId = freeThrowId;
        }
    }
}
