/*
 * Lists why an import can fail: an invalid file, or an existing game.
 */
namespace QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling
{
    public enum ImportErrorCode
    {
        FileIsInvalid,
        GameAlreadyExists,
    }
}
