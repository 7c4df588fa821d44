using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Shots;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Shots
{
    /// <summary>
    /// Edited shots get the shared shot checks plus the ALTAVAN save rules.
    /// </summary>
    public class AltavanEditShotCommandValidation : FootballCommandValidation<EditShotCommand>
    {
        public AltavanEditShotCommandValidation()
        {
            AddValidation(new AltavanShotCommandValidation<EditShotCommand>());
        }
    }
}
