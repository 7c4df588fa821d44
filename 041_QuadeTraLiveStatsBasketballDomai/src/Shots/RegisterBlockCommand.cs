/*
 * Represents attaching a block to a shot, identified by its action number, along with the blocking
 * player. Unlike the assist command, the class is not sealed.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Shots
{
    [DataContract]
    public class RegisterBlockCommand : FibaCommand
    {
        [DataMember(IsRequired = true, Name = "shotActionNo")]
        public int ShotActionNo { get; set; }

        [DataMember(IsRequired = true, Name = "playerId")]
        public long PlayerId { get; set; }

        public RegisterBlockCommand() { }

        public RegisterBlockCommand(Guid commandId, Guid correlationId, string fixtureId, int shotActionNo, long playerId)
            : base(commandId, correlationId, fixtureId)
        {
            this.ShotActionNo = shotActionNo;
            this.PlayerId = playerId;
        }
    }
}
