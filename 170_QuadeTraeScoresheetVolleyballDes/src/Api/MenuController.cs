/*
 * GET endpoints under api/menu let the web UI close or minimize the hosting WPF application.
 */
using Microsoft.AspNetCore.Mvc;
using System.Windows;

namespace QuadeTra.eScoresheet.Volleyball.DesktopApp.Windows.Api
{
    [ApiController]
    [Route("api/menu")]
    public class MenuController : Controller
    {
        [HttpGet]
        [Route("exit")]
        public void Exit()
        {
            // Dispatcher.Invoke runs the shutdown on the WPF UI thread, because requests arrive on
            // server threads, and blocks until the shutdown finishes.
            Application.Current.Dispatcher.Invoke(() =>
            {
                Application.Current.Shutdown();
            });
        }

        [HttpGet]
        [Route("minimize")]
        public void Minimize()
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                // When no main window exists, the request does nothing.
                if (Application.Current.MainWindow != null)
                {
                    Application.Current.MainWindow.WindowState = WindowState.Minimized;
                }
            });
        }
    }
}
