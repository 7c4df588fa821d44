/*
 * Data contract that says whether containers must be reordered, and if so gives the ids to move, a
 * list of container ids and a previous container id.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match
{
    using System.Runtime.Serialization;

    [DataContract]
    public class ContainerReorderInfoModel
    {
        [DataMember(IsRequired = true, Name = "hasToBeReordered")]
        public bool HasToBeReordered { get; set; }

        [DataMember(Name = "containerIdsForMoving")]
        public int[] ContainerIdsForMoving { get; set; }

        [DataMember(Name = "containerIds")]
        public int[] ContainerIds { get; set; }

        [DataMember(Name = "previousContainerId")]
        public int PreviousContainerId { get; set; }

        public ContainerReorderInfoModel(
            bool hasToBeReordered, 
            int[] containerIdsForMoving, 
            int[] containerIds,
            int previousContainerId)
        {
            this.HasToBeReordered = hasToBeReordered;
            this.ContainerIdsForMoving = containerIdsForMoving;
            this.ContainerIds = containerIds;
            this.PreviousContainerId = previousContainerId;
        }

        /// <summary>
        /// Only the flag is set here, so both arrays stay null and PreviousContainerId stays 0.
        /// Readers must check the arrays for null before using them.
        /// </summary>
        public ContainerReorderInfoModel(bool hasToBeReordered)
        {
            this.HasToBeReordered = hasToBeReordered;
        }
    }
}
