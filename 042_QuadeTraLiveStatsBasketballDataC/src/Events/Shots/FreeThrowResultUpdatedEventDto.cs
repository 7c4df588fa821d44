/*
 * Changes only whether a free throw, identified by the base constructor's game action id,
 * succeeded. The parameterless constructor leaves Succeeded false.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots
{
    [DataContract]
    public sealed class FreeThrowResultUpdatedEventDto : GameActionEventDto
    {
        [DataMember(Name = "succeeded")]
        public bool Succeeded { get; set; }

        public FreeThrowResultUpdatedEventDto() { }

        public FreeThrowResultUpdatedEventDto(string fixtureId, int gameActionId, bool succeeded) : 
            base(fixtureId, gameActionId)
        {
            Succeeded = succeeded;
        }
    }
}
