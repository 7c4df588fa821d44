/*
 * Holds one flag per setup section, all starting false, recording whether its latest applied
 * update was validated.
 */
namespace QuadeTra.LiveStats.Football.Domain.Setup;

public class GameSetupValidationState
{
    public bool PlayersValidated { get; set; }
    public bool OfficialsValidated { get; set; }
    public bool TeamDetailsValidated { get; set; }
    public bool GameDetailsValidated { get; set; }
    public bool RulesValidated { get; set; }
    public bool FormationsValidated { get; set; }
}
