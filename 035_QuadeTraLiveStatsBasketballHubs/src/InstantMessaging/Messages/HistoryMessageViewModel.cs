/*
 * Batch of past questions and answers, sent to clients in one message as two separate arrays.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.InstantMessaging.Messages
{
    [DataContract]
    public class HistoryMessageViewModel
    {
        [DataMember(Name = "questions")]
        public QuestionMessageViewModel[] Questions { get; set; }
        [DataMember(Name = "answers")]
        public AnswersMessageViewModel[] Answers { get; set; }
    }
}
