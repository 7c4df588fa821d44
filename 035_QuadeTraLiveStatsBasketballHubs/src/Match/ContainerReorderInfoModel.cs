/*
 * Tells a client whether action containers must be reordered, and if so carries the container ids
 * to move, the full list of container ids and a previous container id.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match
{
    [DataContract]
    public class ContainerReorderInfoModel
    {
        public ContainerReorderInfoModel(bool hasToBeReordered, int[] containerIdsForMoving, int[] containerIds, int previousContainerId)
        {
            HasToBeReordered = hasToBeReordered;
            ContainerIdsForMoving = containerIdsForMoving;
            ContainerIds = containerIds;
            PreviousContainerId = previousContainerId;
        }

        /// <summary>
        /// Used when no reorder data is needed: both arrays stay null and PreviousContainerId stays
        /// 0.
        /// </summary>
        public ContainerReorderInfoModel(bool hasToBeReordered)
        {
            HasToBeReordered = hasToBeReordered;
        }

        /// <summary>
        /// Marked required, so data-contract deserialization fails if the payload lacks it.
        /// </summary>
        [DataMember(IsRequired = true, Name = "hasToBeReordered")]
        public bool HasToBeReordered { get; set; }

        [DataMember(Name = "containerIdsForMoving")]
        public int[] ContainerIdsForMoving { get; set; }

        [DataMember(Name = "containerIds")]
        public int[] ContainerIds { get; set; }

        [DataMember(Name = "previousContainerId")]
        public int PreviousContainerId { get; set; }
    }
}
