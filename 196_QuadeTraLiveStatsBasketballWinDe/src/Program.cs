/*
 * Defines the numeric process exit codes the application can report.
 */
namespace QuadeTra.LiveStats.Basketball.WinDesktop
{
    public enum ExitCodes
    {
        Success = 0,
        LicenseNotAgreed = 1,
        ApplicationAlreadyRunning = 2 
    }
}
