using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Fouls
{
    /// <summary>
    /// Command used to set the number of awarded free trows for already registered foul
    /// </summary>
    [DataContract]
    public class AwardFoulWithFreeThrowsCommand: AltavelCommand
    {
        /// <summary>
        /// Id of previously registered foul
        /// </summary>
        [DataMember(IsRequired = true, Name = "foulId")]
        public int FoulId { get; private set; }
        
        /// <summary>
        /// Number of free trows which has been allocated to team which suffered a foul 
        /// </summary>
        [DataMember(IsRequired = true, Name = "freeThrowCount")]
        public int FreeThrowCount { get; private set; }

        /// <summary>
        /// The count is not range-checked. Zero and negative values pass through unchanged.
        /// </summary>
        public AwardFoulWithFreeThrowsCommand(
            System.Guid commandId,
            System.Guid correlationId, 
            string fixtureId,
            int foulId,
            int freeThrowCount) : base(commandId, correlationId, fixtureId)
        {
            FoulId = foulId;
            FreeThrowCount = freeThrowCount;
        }
    }
}
