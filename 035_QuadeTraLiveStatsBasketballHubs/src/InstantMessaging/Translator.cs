/*
 * Maps messaging client data contracts onto the view models sent to hub clients, copying fields
 * one to one.
 */
using System.Linq;
using QuadeTra.LiveStats.Basketball.Hubs.InstantMessaging.Messages;
using QuadeTra.LiveStats.InstantMessaging.Client.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Hubs.InstantMessaging
{
    internal static class Translator
    {
        /// <summary>
        /// QuestionId arrives as a string and is parsed into a Guid; Guid.Parse throws on null or
        /// malformed text, so one bad answer stops the translation.
        /// </summary>
        public static AnswersMessageViewModel Translate(AnswerMessage message)
            => new AnswersMessageViewModel
            {
                FixtureId = message.FixtureId,
                Answer = message.Answer,
                CorrelationId = message.CorrelationId,
                MessageId = message.MessageId,
                QuestionId = System.Guid.Parse(message.QuestionId),
                SenderName = message.SenderName,
                Timestamp = message.Timestamp
            };

        public static QuestionMessageViewModel Translate(QuestionMessage message)
            => new QuestionMessageViewModel
            {
                FixtureId = message.FixtureId,
                Question = message.Question,
                CorrelationId = message.CorrelationId,
                MessageId = message.MessageId,
                SenderName = message.SenderName,
                Timestamp = message.Timestamp
            };

        public static HistoryMessageViewModel Translate(AnswerMessage[] answers, QuestionMessage[] questions)
            => new HistoryMessageViewModel { Answers = answers.Select(Translate).ToArray(), Questions = questions.Select(Translate).ToArray() };
    }
}
