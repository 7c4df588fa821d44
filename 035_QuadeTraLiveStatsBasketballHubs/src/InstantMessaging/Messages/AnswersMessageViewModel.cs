/*
 * Serialized answer to a predefined question, carrying the answer and the id of the question it
 * replies to.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.InstantMessaging.DataContracts.PredefinedMessages;

namespace QuadeTra.LiveStats.Basketball.Hubs.InstantMessaging.Messages
{
	[DataContract]
	public class AnswersMessageViewModel : IMMessageViewModelBase
	{
		[DataMember(Name = "answer")] public PredefinedAnswer Answer { get; set; }
		[DataMember(Name = "questionId")] public System.Guid QuestionId { get; set; }
	}
}
