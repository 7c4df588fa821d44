using CommandLine;
using CommandLine.Text;

namespace QuadeTra.LiveStats.AutoUpdater.Windows.Runner.Model
{
    /// <summary>
    /// Every option is Required, so leaving out any one of them sends startup to the usage window.
    /// </summary>
    public class CommandLineArguments
    {
        [Option('d', "ApplicationDataFolder", Required = true,
            HelpText = "Required. The folder in which the users saved data is stored. This should be in ProgramData/QuadeTra/{product}/Data")]
        public string ApplicationDataFolderPath { get; set; }

        [Option('n', "ProductDisplayName", Required = true,
            HelpText = "Required. Product display name.")]
        public string ProductDisplayName { get; set; }

        [Option('a', "ApplicationExePath", Required = true,
            HelpText = "Required. Path to the exe of the application that owns this updater.")]
        public string ApplicationExePath { get; set; }

        [Option('i', "ProductId", Required = true,
            HelpText = "Required. Product ID to update.")]
        public string ProductId { get; set; }

        [Option('v', "CurrentVersion", Required = true,
            HelpText = "Required. The currently installed version of the application.")]
        public string CurrentVersion { get; set; }

        [Option('t', "UpdateToVersion", Required = true,
            HelpText = "Required. The version of the application we are updating to.")]
        public string UpdateToVersion { get; set; }

        /// <summary>
        /// A bool option with Required set must still appear on the command line; its presence
        /// gives true.
        /// </summary>
        [Option("IsDataCleardownRequired", Required = true,
            HelpText = "Required. If set to true, the application data folder will be deleted. It is here to support breaking changes to the internal data structres.")]
        public bool IsDataClearDownRequired { get; set; }

        /// <summary>
        /// With no names given, the long option name is taken from the property name,
        /// PackageDownloadUrl.
        /// </summary>
        [Option(Required = true,
            HelpText = "Required. Uri to a zip containing the install files.")]
        public string PackageDownloadUrl { get; set; }

        /// <summary>
        /// HelpOption makes the parser call this method for --help and return its text; App also
        /// calls it directly to build the invalid-arguments message.
        /// </summary>
        [HelpOption]
        public string GetUsage()
        {
            var helpText = new HelpText
            {
                Heading = new HeadingInfo("LiveStats AutoUpdater Options Help", "QuadeTra"),
                AddDashesToOption = true
            };

            helpText.AdditionalNewLineAfterOption = true;
            // Options are listed from the attributes on this instance, together with any parse
            // errors recorded on it.
            helpText.AddOptions(this);
            helpText.AddPostOptionsText("Note: values that require spaces to be used should be wrapped in quotes, the message window title is the most common example of this.");
            return helpText;
        }
    }
}
