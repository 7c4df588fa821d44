/*
 * Carries a list of comment strings as the "comments" message type. The constructor starts it with
 * an empty list. Clone gives a copy whose array is separate from the source's.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts;

[DataContract]
[MessageType("comments")]
public class CommentsMessage : MessageBase
{
	[DataMember(Name = "comments")]
	public string[] Comments { get; set; }

	public CommentsMessage()
	{
		Comments = Array.Empty<string>();
	}

	public CommentsMessage Clone()
	{
		var clone = (CommentsMessage)MemberwiseClone();

		// ToArray builds a new array, so adding or replacing comments on the copy leaves the
		// source unchanged; the strings themselves are immutable, so sharing them is harmless.
		clone.Comments = Comments.ToArray();

		return clone;
	}
}
