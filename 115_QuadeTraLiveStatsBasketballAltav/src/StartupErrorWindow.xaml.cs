/*
 * Code-behind for a centered startup error window that shows a headline and detail text, both set
 * before InitializeComponent; its button closes the window. A static factory turns a list of
 * missing configuration keys into such a window.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows;
using CefSharp.Wpf;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp
{
    /// <summary>
    /// Interaction logic for StartupErrorWindow.xaml
    /// </summary>
    public partial class StartupErrorWindow : Window
    {
        public string Error { get; private set; }
        
        public string Details { get; private set; }

        public StartupErrorWindow(string error, string details)
        {
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.Error = error;
            this.Details = details;
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        public static StartupErrorWindow CreateConfigurationErrorWindow(IEnumerable<string> missingConfigurationKeys)
        {
            var detailsText = new StringBuilder();

            // Each key goes on its own line, and an empty list gives empty details under the
            // headline.
            foreach (var missingConfigurationKey in missingConfigurationKeys)
            {
                detailsText.AppendLine(missingConfigurationKey);
            }

            // The headline calls the keys environment variables, and the window is created but not
            // shown, so the caller has to display it.
            return new StartupErrorWindow("The following environment variables are missing:", detailsText.ToString());
        }
    }
}
