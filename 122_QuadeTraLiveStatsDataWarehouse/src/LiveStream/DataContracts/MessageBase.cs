/*
 * Root of the message contracts, serializing Type as "type"; derived classes override Type with
 * fixed values, and ToString returns just that type.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts
{
    [DataContract]
    [DebuggerDisplay("Type: {" + nameof(Type) + "}")]
    public class MessageBase
    {
        [DataMember(Name = "type")]
        public virtual string Type { get; set; }

        public override string ToString()
        {
            return Type;
        }
    }
}
