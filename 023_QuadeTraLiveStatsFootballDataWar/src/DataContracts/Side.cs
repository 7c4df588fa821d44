using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts
{
    /// <summary>
    /// The side of the pitch a team attacks; None is the default and is written as an empty string.
    /// </summary>
    [DataContract]
    public enum Side
    {
        [EnumMember(Value = "")] None,
        [EnumMember(Value = "left")] Left,
        [EnumMember(Value = "right")] Right
    }
}
