using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared.Locations
{
    /// <summary>
    /// A point in the goal net given by its X and Y coordinates.
    /// </summary>
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
    public class NetLocation
    {
        [DataMember(Name = "x")]
        public double X { get; set; }

        [DataMember(Name = "y")]
        public double Y { get; set; }
    }
}
