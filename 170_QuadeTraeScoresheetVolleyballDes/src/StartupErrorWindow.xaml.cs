/*
 * Window, centered on screen, that shows a title, an error message and its details, and closes
 * when its button is clicked.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows;

namespace QuadeTra.eScoresheet.Volleyball.DesktopApp.Windows
{
    public partial class StartupErrorWindow
    {
        public string Error { get; }
        public string Details { get; }

        /// <summary>
        /// The properties are set before InitializeComponent so the XAML sees them as it loads.
        /// </summary>
        public StartupErrorWindow(string windowTitle, string error, string details)
        {
            Title = windowTitle;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Error = error;
            Details = details;
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Builds the details text by putting each missing key on its own line, followed by a line
        /// break, under a fixed heading.
        /// </summary>
        public static StartupErrorWindow CreateConfigurationErrorWindow(string windowTitle, IEnumerable<string> missingConfigurationKeys)
        {
            var buffer = new StringBuilder();
            foreach (var item in missingConfigurationKeys)
            {
                buffer.AppendLine(item);
            }

            return new StartupErrorWindow(windowTitle, "The following environment variables are missing:", buffer.ToString());
        }
    }
}
