/*
 * Defines the acknowledgement message of the live stream protocol. Its type name is always "ack",
 * and it carries the acknowledged message id, the action number and an ack kind, which starts
 * empty rather than null.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.DataContracts
{
	[DataContract]
	internal class AckMessage : MessageBase
	{
		public override string Type
		{
			get { return "ack"; }
			set { }
		}
		[DataMember(Name = "acktype")]
		public string AckType { get; set; }

		[DataMember(Name = "messageId")]
		public int MessageId { get; set; }

		[DataMember(Name = "actionNumber")]
		public int ActionNumber { get; set; }

		public AckMessage()
		{
			AckType = "";
		}
	}
}
