using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Goals
{
    /// <summary>
    /// No constructors are declared, so the base parameterless constructor is used and the fields
    /// are set through properties.
    /// </summary>
    [DataContract]
    public class SecondAssistAddedEvent : GameActionWorkflowStepEvent
    {
        /// <summary>
        /// The team.
        /// </summary>
        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        /// <summary>
        /// The player, if found.
        /// </summary>
        [DataMember(Name = "playerId")]
        public int? PlayerId { get; set; }
    }
}
