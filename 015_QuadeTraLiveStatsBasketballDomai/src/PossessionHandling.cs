/*
 * Possession handling options. Fiba is 0 and the default; None comes last, as 2.
 */
namespace QuadeTra.LiveStats.Basketball.Domain;

public enum PossessionHandling
{
    Fiba,
    Meltania,
    None
}
