using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts
{
    /// <summary>
    /// Represents the different potential years a player can be enrolled. 
    /// Also used for number of years a competition can last or has lasted before sharing a match.
    /// </summary>
    [DataContract]
    public enum PlayerEnrollmentYear
    {
        /// <summary>
        /// 1 year.
        /// </summary>
        [EnumMember(Value = "FRESHMAN")]
        Freshman,

        /// <summary>
        /// 2 year.
        /// </summary>
        [EnumMember(Value = "SOPHOMORE")]
        Sophomore,

        /// <summary>
        /// 3 year.
        /// </summary>
        [EnumMember(Value = "JUNIOR")]
        Junior,

        /// <summary>
        /// 4+ years.
        /// </summary>
        [EnumMember(Value = "SENIOR")]
        Senior,
    }
}
