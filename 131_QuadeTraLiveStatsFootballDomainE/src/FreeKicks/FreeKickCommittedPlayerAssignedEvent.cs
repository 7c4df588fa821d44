namespace QuadeTra.LiveStats.Football.Domain.Events.FreeKicks
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The free kick committed player assigned event.
    /// </summary>
    [DataContract]
    public class FreeKickCommittedPlayerAssignedEvent : GameActionWorkflowStepEvent
    {
        /// <summary>
        /// Gets or sets the player id.
        /// </summary>
        [DataMember(Name = "playerId")]
        public int? PlayerId { get; set; }
    }
}
