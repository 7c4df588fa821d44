using QuadeTra.LiveStats.Core;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Shots
{
    /// <summary>
    /// Do not derive from FibaSinglePeriodCommand<RegisterFreeThrowCommand> this command is part of a sequence of commands to register free throws
    /// where the sequence can't complete with the last free throw and trigger a rebound if the team is not locked.
    /// This command will validate the correlation information
    /// </summary>
    [DataContract]
    public class RegisterFreeThrowCommand : FibaCommand
    {
        /// <summary>
        /// This is one attempt inside a set. Every attempt in the same set carries the same SetId.
        /// </summary>
        [DataMember(IsRequired = true, Name = "clockTime")]
        public ClockTime ClockTime { get; set; }

        [DataMember(IsRequired = true, Name = "foulId")]
        public int FoulId { get; set; }

        [DataMember(IsRequired = true, Name = "playerId")]
        public long PlayerId { get; set; }

        [DataMember(IsRequired = true, Name = "wasMade")]
        public bool WasMade { get; set; }

        [DataMember(IsRequired = true, Name = "isFastBreak")]
        public bool IsFastBreak { get; set; }

        // Unclear whether assists on FTs are required by FIBA or other orgs,
        // so it is optional.
        [DataMember(IsRequired = false, Name = "assistPlayerId")]
        public long? AssistPlayerId { get; set; }

        /// <summary>
        /// SetId ties the separate attempts together so that they read as one free throw sequence.
        /// </summary>
        [DataMember(IsRequired = true, Name = "setId")]
        public Guid SetId { get; set; }

        public RegisterFreeThrowCommand() { }
        
        /// <summary>
        /// The constructor enforces playerId &gt; 0 and foulId &gt; 0 and requires a clock time
        /// that is not null. Other values, such as the assist player id, are not checked.
        /// </summary>
        public RegisterFreeThrowCommand(Guid commandId, Guid correlationId, string fixtureId, ClockTime clockTime, int foulId, long playerId, bool wasMade, bool isFastBreak, long? assistPlayerId, Guid setId)
            : base(commandId, correlationId, fixtureId)
        {
            Guard.ArgumentNotNull(clockTime, nameof(clockTime));
            Guard.ArgumentGreaterThan(playerId, 0, nameof(playerId));
            Guard.ArgumentGreaterThan(foulId, 0, nameof(foulId));

            this.ClockTime = clockTime;
            this.FoulId = foulId;
            this.PlayerId = playerId;
            this.WasMade = wasMade;
            this.IsFastBreak = isFastBreak;
            this.AssistPlayerId = assistPlayerId;
            this.SetId = setId;
        }
    }
}
