/*
 * Represents a request to complete a match, adding a spectator count and a flagged-action count to
 * the base ids. The constructor copies each argument straight into its property.
 */
namespace QuadeTra.LiveStats.Basketball.Domain.Commands.MatchStateControl
{
    using System.Runtime.Serialization;

    [DataContract]
    public class CompleteMatchCommand : FibaCommand
    {
        /// <summary>
        /// Neither count sets IsRequired, so a payload that leaves one out deserializes with 0.
        /// Negative values are not rejected here.
        /// </summary>
        [DataMember(Name = "spectatorsCount")]
        public int SpectatorsCount { get; set; }
        
        [DataMember(Name = "flaggedActionsCount")]
        public int FlaggedActionsCount { get; set; }

        public CompleteMatchCommand(
            Guid commandId,
            Guid correlationId,
            string fixtureId,
            int spectatorsCount,
            int flaggedActionsCount) : base(commandId, correlationId, fixtureId)
        {
            SpectatorsCount = spectatorsCount;
            FlaggedActionsCount = flaggedActionsCount;
        }
    }
}
