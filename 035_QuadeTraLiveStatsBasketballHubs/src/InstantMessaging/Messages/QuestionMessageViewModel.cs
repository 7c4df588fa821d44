/*
 * Serialized question message carrying the predefined question alongside the shared message
 * fields.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.InstantMessaging.DataContracts.PredefinedMessages;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Hubs.InstantMessaging.Messages
{
    [DataContract]
    public class QuestionMessageViewModel : IMMessageViewModelBase
    {
        [DataMember(Name = "question")]
        public PredefinedQuestion Question { get; set; }
    }
}
