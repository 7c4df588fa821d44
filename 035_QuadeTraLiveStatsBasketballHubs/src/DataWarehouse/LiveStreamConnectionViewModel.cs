/*
 * Data contract for live-stream connection state. Connected and isError are required; message is
 * optional and is set by the broadcaster only on failure.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.DataWarehouse
{
    [DataContract]
    public class LiveStreamConnectionViewModel
    {
        [DataMember(IsRequired = true, Name = "connected")]
        public bool Connected { get; set; }

        [DataMember(IsRequired = true, Name = "isError")]
        public bool IsError { get; set; }

        [DataMember(Name = "message")]
        public string Message { get; set; }
    }
}
