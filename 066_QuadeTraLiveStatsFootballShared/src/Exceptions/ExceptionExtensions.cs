/*
 * Stores the message, details and type of a user notification in an exception's Data dictionary
 * under fixed keys. It returns the same exception, typed as it was, so it can be thrown in one
 * expression.
 */
using System;
using QuadeTra.LiveStats.Football.Shared.Notifications;

namespace QuadeTra.LiveStats.Football.Shared.Exceptions
{
    /// <summary>
    /// Attaches the notification the user is shown for an exception.
    /// </summary>
    public static class ExceptionExtensions
    {
        /// <summary>
        /// These keys are public so that code reading Data can find the three entries; setting them
        /// by indexer overwrites any earlier notification on the same exception.
        /// </summary>
        public const string NotificationMessageKey = "NotificationMessage";
        public const string NotificationDetailsKey = "NotificationDetails";
        public const string NotificationTypeKey = "NotificationType";

        public static TException AddNotification<TException>(this TException exception, string message, string details, NotificationType type)
            where TException : Exception
        {
            exception.Data[NotificationMessageKey] = message;
            exception.Data[NotificationDetailsKey] = details;
            exception.Data[NotificationTypeKey] = type;
            return exception;
        }
    }
}
