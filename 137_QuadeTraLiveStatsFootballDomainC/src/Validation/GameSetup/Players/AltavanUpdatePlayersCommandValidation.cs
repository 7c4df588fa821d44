using QuadeTra.LiveStats.Football.Domain.Commands.Setup;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.GameSetup.Players
{
    /// <summary>
    /// ALTAVAN player rules: up to three-digit shirt numbers, no captain required, and the same
    /// deactivation check as Football.
    /// </summary>
    public class AltavanUpdatePlayersCommandValidation : GameSetupCommandValidation<UpdatePlayersCommand>
    {
        public AltavanUpdatePlayersCommandValidation()
        {
            var commandPlayerProvider = new UpdatePlayersCommandPlayers();

            AddValidation(new AltavanPlayerShirtNumberValidation());
            AddValidation(new PlayersValidation<UpdatePlayersCommand>(commandPlayerProvider, isCaptainRequired: false));
            AddValidation(new PlayerDeactivationValidation());
        }
    }
}
