/*
 * Error codes with fixed numeric values: 1 for the base error, and 101 and 102 for the specific
 * kinds.
 */
namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Exception.Error
{
    public enum ErrorCodesEnum
    {
        BaseError = 1,
        SequencingError = 101,
        ArchivingError = 102
    }
}
