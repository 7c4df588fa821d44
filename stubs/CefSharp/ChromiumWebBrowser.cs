// Plain stand-in for CefSharp.Wpf (embedded Chromium, not served by any registry): a WPF control
// that keeps the address it is sent to and shows it as text, in place of the browser.
using System;
using System.Windows.Controls;

namespace CefSharp.Wpf
{
    public class ChromiumWebBrowser : ContentControl, IWebBrowser
    {
        private string address;

        public IContextMenuHandler MenuHandler { get; set; }

        public IDownloadHandler DownloadHandler { get; set; }

        public IRequestHandler RequestHandler { get; set; }

        public event EventHandler<LoadErrorEventArgs> LoadError;

        public string Address
        {
            get => address;
            set
            {
                address = value;
                Content = value;
            }
        }

        public void Load(string url)
        {
            Address = url;
        }

        public void Reload()
        {
            Address = address;
        }
    }
}

namespace CefSharp.Wpf.Experimental
{
    public class ChromiumWebBrowserWithTouchSupport : ChromiumWebBrowser
    {
    }
}
