/*
 * Code-behind for a window that holds the missing configuration keys in a property, set before
 * InitializeComponent so they are in place when the markup loads.
 */
using System.Collections.Generic;
using System.Windows;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp
{
    /// <summary>
    /// Interaction logic for ConfigurationErrorWindow.xaml
    /// </summary>
    public partial class ConfigurationErrorWindow : Window
    {
        public IEnumerable<string> MissingConfigurationKeys { get; private set; }

        public ConfigurationErrorWindow(IEnumerable<string> missingConfigurationKeys)
        {
            this.MissingConfigurationKeys = missingConfigurationKeys;
            InitializeComponent();
        }
    }
}
