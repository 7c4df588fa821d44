/*
 * Gives the web UI HTTP GET routes for the File menu that shut the WPF application down or
 * minimize its main window.
 */
using System.Web.Http;
using System.Windows;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Api.Menu
{
    public class FileMenuController : ApiController
    {
        [HttpGet]
        [Route("api/filemenu/exit")]
        public void Exit()
        {
            // Requests run off the UI thread, so both actions are marshalled through the
            // dispatcher.
            Application.Current.Dispatcher.Invoke(() => Application.Current.Shutdown());
        }

        [HttpGet]
        [Route("api/filemenu/minimize")]
        public  void Minimize()
        {
            Application.Current.Dispatcher.Invoke(() => Application.Current.MainWindow.WindowState = WindowState.Minimized);
        }
    }
}
