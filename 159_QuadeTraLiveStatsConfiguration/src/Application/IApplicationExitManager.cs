/*
 * Declares the exit codes the process can report, and an interface to read, set and reset that
 * code and to shut the application down.
 */
namespace QuadeTra.LiveStats.Configuration.Application
{
    public enum ExitCode
    {
        Success = 0,
        ApplicationAlreadyRunning = 1,
        UpdateInstalling = 2,
        EulaNotAgreed = 3,
        ConfigurationReloadRequired = 4
    }
    
    public interface IApplicationExitManager
    {
        ExitCode GetExitCode();
        void SetExitCode(ExitCode exitCode);
        void ResetExitCode();
        void Shutdown();
    }
}
