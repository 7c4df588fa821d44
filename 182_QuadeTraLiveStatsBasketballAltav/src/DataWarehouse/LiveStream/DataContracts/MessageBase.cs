/*
 * Root data contract for stream messages. The KnownType list names the derived types the data
 * contract serializer accepts where a MessageBase is declared, such as MessageEnvelope.Message. A
 * subtype left off this list cannot travel polymorphically through the base type.
 */
using System.Diagnostics;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.DataContracts
{
   
    [DataContract]
    [KnownType(typeof(IdMessageBase))]
        [KnownType(typeof(ActionMessage))]
            [KnownType(typeof(SetupMessage))]
            [KnownType(typeof(SetupTeamsMessage))]
            [KnownType(typeof(SetupOfficialsMessage))]
        [KnownType(typeof(ErrorMessage))]
        [KnownType(typeof(LatencyRequest))]
        [KnownType(typeof(LatencyResponse))]
    [KnownType(typeof(AuthenticatedMessage))]
    [KnownType(typeof(DisconnectMessage))]
    [KnownType(typeof(AckMessage))]
    [DebuggerDisplay("Type: {Type}")]
    public class MessageBase
    {
        /// <summary>
        /// Virtual so each subclass can pin a constant name; here it is an ordinary settable
        /// property.
        /// </summary>
        [DataMember(Name="type")]
        public virtual string Type { get; set; }

        public override string ToString()
        {
            // Subclasses such as LatencyResponse build on this value in their own ToString.
            return Type;
        }
    }
}
