/*
 * Defines the "authenticated" reply of the live stream, which carries the last message id the
 * other side has recorded.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.DataContracts
{
	[DataContract]
	internal class AuthenticatedMessage : MessageBase
	{
		public override string Type
		{
			get { return "authenticated"; }
			set{ }
		}

		[DataMember(Name = "lastMessageId")]
		public int LastMessageId { get; set; }
	}
}
