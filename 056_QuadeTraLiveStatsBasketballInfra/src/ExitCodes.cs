/*
 * Process exit codes, with explicit values so reordering never changes them.
 */
namespace QuadeTra.LiveStats.Basketball.Infrastructure
{
    public enum ExitCodes
    {
        Success = 0,
        LicenseNotAgreed = 1,
        ApplicationAlreadyRunning = 2,
        UpdateInstalling = 3,
    }
}
