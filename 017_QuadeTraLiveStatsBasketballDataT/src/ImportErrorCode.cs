/*
 * Reasons an import can fail, carried in GameFileImportException's ErrorCode.
 */
namespace QuadeTra.LiveStats.Basketball.DataTransfer
{
    public enum ImportErrorCode
    {
        FileIsInvalid,
        GameAlreadyExists
    }
}
