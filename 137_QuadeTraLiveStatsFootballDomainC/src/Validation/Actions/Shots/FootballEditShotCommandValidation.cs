/*
 * Edited shots get the shared shot checks and the rule that rejects team saves.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Shots;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Shots
{
    public class FootballEditShotCommandValidation : FootballCommandValidation<EditShotCommand>
    {
        public FootballEditShotCommandValidation()
        {
            AddValidation(new FootballShotCommandValidation<EditShotCommand>());
        }
    }
}
