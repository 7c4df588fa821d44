/*
 * Selects a possession rule set: Fiba is 0 and so the default, followed by Meltania and then None.
 */
namespace QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup;

public enum PossessionHandling
{
    Fiba,
    Meltania,
    None
}
