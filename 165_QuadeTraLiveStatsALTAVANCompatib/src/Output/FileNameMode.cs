/*
 * Modes passed to IFileNameDecorator.GetFileName to choose how file names are built.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Output
{
    public enum FileNameMode
    {
        Default,
        UseGameNumber,
        UseExternalId,
        UseMatchId,
        Custom,
    }
}
