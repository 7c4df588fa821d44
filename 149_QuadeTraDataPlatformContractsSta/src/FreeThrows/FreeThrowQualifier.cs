/*
 * Free throw qualifiers; all four members share their names and values with ShotQualifier.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.FreeThrows
{
    public enum FreeThrowQualifier
    {
        Unknown,
        SecondChance,
        FastBreak,
        FromTurnover,
    }
}
