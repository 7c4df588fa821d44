/*
 * Provides two static checks on a game action's free-text description: one caps its length, and
 * the other rejects any text where descriptions are not supported.
 */
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions
{
    public static class DescriptionValidations
    {
        public static void ValidateLength(string description)
        {
            // Null or empty text passes, 1000 characters passes, and 1001 throws; the same 1000 is
            // written into the message.
            if (!string.IsNullOrEmpty(description) && description.Length > 1000)
            {
                throw ErrorCodes.GameAction.DescriptionTooLong.Exception(string.Format(Resources.Fixture_ActionDescription_IsTooLong, 1000));
            }
        }

        public static void ValidateIsNotEmpty(string description)
        {
            // Passes only for null or empty text; any content throws.
            if (!string.IsNullOrEmpty(description))
            {
                throw ErrorCodes.GameAction.DescriptionIsNotSupported.Exception(Resources.Fixture_ActionDescription_IsNotSupported);
            }
        }
    }
}
