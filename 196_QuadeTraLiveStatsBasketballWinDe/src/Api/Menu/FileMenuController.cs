/*
 * Lets the browser-hosted UI close or minimize the WPF desktop application through HTTP GET
 * requests.
 */
namespace QuadeTra.LiveStats.Basketball.WinDesktop.Api.Menu
{
    using System;
    using System.Net.Http;
    using System.Web.Http;
    using System.Windows;

    public class FileMenuController : ApiController
    {
        public FileMenuController()
        {
        }

        [HttpGet]
        [Route("api/filemenu/exit")]
        public void Exit()
        {
            // Web API actions do not run on the UI thread, so the WPF calls are marshaled through
            // the application dispatcher. Invoke blocks until the action has run.
            Application.Current.Dispatcher.Invoke(
                new Action(() => { Application.Current.Shutdown(); }));
        }

        [HttpGet]
        [Route("api/filemenu/minimize")]
        public void Minimize()
        {
            Application.Current.Dispatcher.Invoke(
                new Action(() =>
                {
                    var main = Application.Current.MainWindow;
                    if (main != null)
                    {
                        main.WindowState = WindowState.Minimized;
                    }
                }));
        }
    }
}
