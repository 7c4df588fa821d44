/*
 * Contract for the popup shown while the updater runner is prepared: settable status and progress
 * text, application details, a cancellation token and a close callback.
 */
using System.Threading;
using QuadeTra.LiveStats.AutoUpdater.Client.Model;

namespace QuadeTra.LiveStats.AutoUpdater.Client.Services.Presentation
{
    public delegate void ClosePopup();

    public interface IRunnerBootstrapViewModel
    {
        string StatusMessage { get; set; }
        string Progress { get; set; }
        ApplicationDetails ApplicationDetails { get; }
        CancellationToken CancellationToken { get;  }
        ClosePopup ClosePopup { get; set; }
    }
}
