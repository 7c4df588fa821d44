/*
 * Game file format versions; in the reader, Undefined stands for a headerless version-zero file.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.DataTransfer
{
    [DataContract]
    public enum GameFileVersion
    {
        [JsonIgnore]
        Undefined = 0,

        [EnumMember(Value = "v1")]
        V1 = 1
    }
}
