/*
 * Maps an optional exception category to a notification category: Validation stays Validation, and
 * null or any other category becomes Error.
 */
using QuadeTra.LiveStats.Football.Shared.Exceptions;
using QuadeTra.LiveStats.Football.Shared.Notifications;

namespace QuadeTra.LiveStats.Football.Shared
{
    public static class TypeTranslator
    {
        public static NotificationType Translate(ExceptionType? type)
        {
            // A missing category is reported as a general error.
            if (type == null)
            {
                return NotificationType.Error;
            }
            
            switch (type.Value)
            {
                case ExceptionType.Validation:
                    return NotificationType.Validation;
                default:
                    return NotificationType.Error;
            }
        }
    }
}
