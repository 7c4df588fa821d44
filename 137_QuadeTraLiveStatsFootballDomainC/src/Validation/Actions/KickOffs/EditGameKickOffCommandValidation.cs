using QuadeTra.LiveStats.Football.Domain.Commands.Actions.KickOffs;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.KickOffs
{
    /// <summary>
    /// Validator for <see cref="EditGameKickOffCommand"/>.
    /// </summary>
    internal class EditGameKickOffCommandValidation : FootballCommandValidation<EditGameKickOffCommand>
    {
    }
}
