/*
 * Names game file format versions for serialization; V1 maps to the enum member value "v1".
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling
{
    [DataContract]
    public enum GameFileVersion
    {
        [JsonIgnore]
        Undefined,
        [EnumMember(Value = "v1")]
        V1
    }
}
