/*
 * Modes passed to IFileNameDecorator.GetFileName to choose how output file names are built.
 */
namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Domain.OutputConnections
{
	public enum FileNameMode
	{
		Default,
		UseGameNumber,
		UseExternalId,
		UseMatchId,
		Custom
    }
}
