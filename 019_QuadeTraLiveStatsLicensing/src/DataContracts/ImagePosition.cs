/*
 * Image placement names with declared wire strings "HEADER" and "FOOTER".
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using QuadeTra.LiveStats.Core.Serialization;


namespace QuadeTra.LiveStats.Licensing.DataContracts
{
    [DataContract]
    [JsonConverter(typeof(TolerantStringEnumConverter))]
    public enum ImagePosition
    {
        /// <summary>
        /// Zero value with no wire string; an absent type leaves Position here.
        /// </summary>
        Unspecified,

        [EnumMember(Value = "HEADER")]
        Header,

        [EnumMember(Value = "FOOTER")]
        Footer
    }
}
