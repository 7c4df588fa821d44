/*
 * Names a place in the action log as a container id plus an order relative to it; both members are
 * required when serialized.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging
{
    [DataContract]
    public struct RelativePosition
    {
        [DataMember(Name = "containerId", IsRequired = true)]
        public int ContainerId { get; }

        [DataMember(Name = "order", IsRequired= true)]
        public RelativeOrder Order { get; }

        public RelativePosition(int containerId, RelativeOrder order)
        {
            ContainerId = containerId;
            Order = order;
        }
    }
}
