/*
 * Declares a validation for FlagForReviewCommand that adds no checks of its own.
 */
namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions
{
    using QuadeTra.LiveStats.Football.Domain.Commands.Actions;

    internal class FlagForReviewCommandValidation : FootballCommandValidation<FlagForReviewCommand>
    {
    }
}
