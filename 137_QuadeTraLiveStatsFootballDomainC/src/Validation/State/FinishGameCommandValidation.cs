/*
 * Registers no checks of its own beyond those set up by FootballCommandValidation.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State
{
   internal class FinishGameCommandValidation : FootballCommandValidation<FinishGameCommand>
   {        
   }
}
