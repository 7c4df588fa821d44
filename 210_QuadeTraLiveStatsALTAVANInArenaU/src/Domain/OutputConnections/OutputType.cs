/*
 * Kinds of destination an output connection delivers files to.
 */
namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Domain.OutputConnections
{
    public enum OutputType
    {
        Folder,
        Ftp
    }
}
