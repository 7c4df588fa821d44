/*
 * Declares the updater's command-line options for the CommandLineParser library, which fills these
 * properties from arguments such as --ProductId or -i. App checks whether the parse succeeded and
 * converts a successful result into InstallationOptions. GetUsage turns a failed parse into help
 * text that lists the parse errors followed by every option declared here.
 */
using System;
using CommandLine;
using CommandLine.Text;

namespace QuadeTra.LiveStats.AutoUpdater.Windows.Runner.Model
{
    public class CommandLineArguments
    {
        /// <summary>
        /// The long option name is ApplicationDataFolder, not the property name, so it is written
        /// as --ApplicationDataFolder on the command line.
        /// </summary>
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

        /// <summary>
        /// The long name UpdatingToVersion fills the property UpdateToVersion.
        /// </summary>
        [Option('t', "UpdatingToVersion", Required = true,
            HelpText = "Required. The version of the application we are updating to.")]
        public string UpdateToVersion { get; set; }

        /// <summary>
        /// This bool option has no Required flag. The parser treats a bool as a switch: passing
        /// --IsDataCleardownRequired sets it, and omitting it leaves it false.
        /// </summary>
        [Option("IsDataCleardownRequired",
            HelpText = "If set to true, the application data folder will be deleted. It is here to support breaking changes to the internal data structres.")]
        public bool IsDataClearDownRequired { get; set; }

        [Option("PackageDownloadUrl", Required = true,
            HelpText = "Required. Uri to a zip containing the install files.")]
        public string PackageDownloadUrl { get; set; }

        /// <summary>
        /// This is optional and stays 0 when omitted.
        /// </summary>
        [Option("PackageSizeBytes",
            HelpText = "Size of the package in bytes, used for the download progress.")]
        public long PackageSizeBytes { get; set; }

        /// <summary>
        /// This is parsed as a Guid and stays Guid.Empty when omitted.
        /// </summary>
        [Option("UpgradeCode",
            HelpText = "Upgrade code of the product bundle; installed bundles with it are uninstalled first.")]
        public Guid UpgradeCode { get; set; }

        /// <summary>
        /// This is a required int, so a non-numeric value makes the whole parse fail.
        /// </summary>
        [Option("ApplicationProcessId", Required = true,
            HelpText = "Required. Id of the process of the application, which must exit before the update.")]
        public int ApplicationProcessId { get; set; }

        [Option("CurrentReleaseVersion",
            HelpText = "The release version of the installed application.")]
        public string CurrentReleaseVersion { get; set; }

        /// <summary>
        /// App calls this to build the invalid-arguments message from the failed parse.
        /// </summary>
        public static string GetUsage(ParserResult<CommandLineArguments> parserResult)
        {
            var helpText = new HelpText
            {
                Heading = new HeadingInfo("LiveStats AutoUpdater Options Help", "QuadeTra"),
                AddDashesToOption = true
            };

            // This puts a blank line between option entries.
            helpText.AdditionalNewLineAfterOption = true;
            // Options are listed from the attributes of this class, together with the errors of the
            // parse.
            HelpText.DefaultParsingErrorsHandler(parserResult, helpText);
            helpText.AddOptions(parserResult);
            helpText.AddPostOptionsText("Note: values that require spaces to be used should be wrapped in quotes, the message window title is the most common example of this.");
            // The HelpText is returned through its implicit conversion to string.
            return helpText;
        }
    }
}
