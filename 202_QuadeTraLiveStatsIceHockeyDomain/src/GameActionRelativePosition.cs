using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared
{
    /// <summary>
    /// Where a game action goes in the action log: Before or After the action GameActionId.
    /// </summary>
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
    public class GameActionRelativePosition
    {
        [DataMember(Name = "gameActionId")]
        public Guid GameActionId { get; set; }

        [DataMember(Name = "order")]
        public RelativeOrder Order { get; set; }
    }

    [DataContract(Namespace = SharedConstants.SharedNamespace)]
    public enum RelativeOrder
    {
        [EnumMember]
        Before,

        [EnumMember]
        After,
    }
}
