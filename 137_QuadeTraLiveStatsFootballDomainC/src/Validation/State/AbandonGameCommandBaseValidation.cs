/*
 * Abandoning a game requires a game in progress, which is checked first, and then a reason of at
 * most 500 characters.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.State;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State
{
    public class AbandonGameCommandBaseValidation : FootballCommandValidation<AbandonGameCommand>
    {
        public AbandonGameCommandBaseValidation()
        {
            AddValidation(new GameInProgressValidation());
            AddValidation(ValidateReasonLength);
        }

        private static void ValidateReasonLength(AbandonGameCommand command, Fixture fixture)
        {
            const int maxLength = 500;
            // Null or empty reasons pass; a reason of 500 characters passes and one of 501 throws,
            // with the limit formatted into the message.
            if (!string.IsNullOrEmpty(command.Reason) && command.Reason.Length > maxLength)
            {
                throw ErrorCodes.Game.InvalidAbandonReason.Exception(string.Format(Resources.Fixture_AbandonReasonIsLengthIsTooLong, maxLength));
            }
        }
    }
}
