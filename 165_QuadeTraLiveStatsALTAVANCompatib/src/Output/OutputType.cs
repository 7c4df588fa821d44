/*
 * Kinds of output destination, either a folder or an FTP location.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Output
{
    public enum OutputType
    {
        Folder,
        Ftp
    }
}
