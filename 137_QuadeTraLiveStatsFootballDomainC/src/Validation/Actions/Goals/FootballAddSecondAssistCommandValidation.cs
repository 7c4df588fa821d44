using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;
using QuadeTra.LiveStats.Football.Shared;
using QuadeTra.LiveStats.Football.Domain.Extensions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Goals
{
    /// <summary>
    /// Validator for <see cref="AddSecondAssistCommand"/>.
    /// </summary>
    /// <remarks>
    /// It invokes <see cref="FootballSecondAssistValidation"/> which rejects any second assist.
    /// </remarks>
    public class FootballAddSecondAssistCommandValidation : UpdateGoalCommandValidation<AddSecondAssistCommand>
    {
        /// <summary>
        /// Every add second assist command fails this validation.
        /// </summary>
        public FootballAddSecondAssistCommandValidation()
        {
            AddValidation(new FootballSecondAssistValidation());
        }
    }
}
