/*
 * Maps the JSON field "salt" onto Value when a salt reply is deserialized.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.StatisticianNetwork.DataContracts
{
    [DataContract]
    public class Salt
    {
        [DataMember(Name = "salt")]
        public string Value { get; set; }
    }
}
