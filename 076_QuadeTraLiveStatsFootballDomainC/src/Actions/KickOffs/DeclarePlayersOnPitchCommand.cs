namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.KickOffs;

/// <summary>
/// Declares the players on the pitch. It carries only the base command fields.
/// </summary>
public class DeclarePlayersOnPitchCommand : FootballCommandBase
{
    // Inherits everything from the FootballCommandBase
}
