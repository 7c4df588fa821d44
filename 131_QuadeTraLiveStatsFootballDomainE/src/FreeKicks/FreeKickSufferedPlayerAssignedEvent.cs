namespace QuadeTra.LiveStats.Football.Domain.Events.FreeKicks
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The free kick suffered player assigned event.
    /// </summary>
    [DataContract]
    public class FreeKickSufferedPlayerAssignedEvent : GameActionWorkflowStepEvent
    {
        /// <summary>
        /// Gets or sets the player id.
        /// </summary>
        [DataMember(Name = "playerId")]
        public int? PlayerId { get; set; }
    }
}
