/*
 * Code-behind for a window that lists missing configuration keys. The constructor copies the keys
 * into an array, or uses an empty array for null, before InitializeComponent so the window has
 * them when it loads.
 */
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.eScoresheet.Volleyball.DesktopApp.Windows
{
    public partial class ConfigurationErrorWindow
    {
        public IReadOnlyCollection<string> MissingConfigurationKeys { get; }

        public ConfigurationErrorWindow(IEnumerable<string> missingConfigurationKeys)
        {
            MissingConfigurationKeys = missingConfigurationKeys?.ToArray() ?? new string[0];
            InitializeComponent();
        }
    }
}
