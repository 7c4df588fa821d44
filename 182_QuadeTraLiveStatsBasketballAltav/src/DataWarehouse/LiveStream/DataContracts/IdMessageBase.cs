/*
 * Base for live stream messages that carry a required, numbered message id. Its ToString appends
 * that id to the base text.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.DataContracts
{
	[DebuggerDisplay("Type: {Type}, MessageId: {MessageId}")]
    [DataContract]
	public class IdMessageBase : MessageBase
	{
		[DataMember(IsRequired = true, Name = "messageId")]
		public int MessageId { get; set; }

		public override string ToString()
		{
			return $"{base.ToString()}, {nameof(MessageId)}: {MessageId}";
		}
	}
}
