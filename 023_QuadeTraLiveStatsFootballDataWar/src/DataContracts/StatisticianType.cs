using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts
{
    /// <summary>
    /// The statistician's role; upper-case wire values.
    /// </summary>
    [DataContract]
    public enum StatisticianType
    {
        [EnumMember(Value = "OPERATOR")] Operator,
        [EnumMember(Value = "CALLER")] Caller
    }
}
