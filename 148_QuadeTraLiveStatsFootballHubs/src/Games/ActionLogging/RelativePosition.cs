/*
 * Serialized placement naming an existing container id and whether the new container goes before
 * or after it, as InsertContainer uses.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging
{
    [DataContract]
    public struct RelativePosition
    {
        [DataMember(IsRequired = true, Name = "containerId")]
        public int ContainerId { get; set; }
        [DataMember(IsRequired = true, Name = "order")]
        public RelativeOrder Order { get; set; }
    }
}
