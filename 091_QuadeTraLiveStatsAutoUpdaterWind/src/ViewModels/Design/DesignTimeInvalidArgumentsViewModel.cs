/*
 * Supplies sample arguments and usage text so the invalid-arguments window can be laid out in the
 * XAML designer.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Windows;

namespace QuadeTra.LiveStats.AutoUpdater.Windows.Runner.ViewModels.Design
{
    internal class DesignTimeInvalidArgumentsViewModel : IInvalidArgumentsViewModel
    {
        public IEnumerable<string> Arguments => new[]
        {
            @"--ProductId=""ALTAVEL.LiveStats""",
            @"--ProductDisplayName=""ALTAVEL LiveStats""",
            @"--ApplicationDataFolder=""C:\ProgramData\QuadeTra\AltavelLiveStats\Data",
        };
        /// <summary>
        /// This is fixed text shaped like GetUsage output: a heading, an error section and an
        /// option list. It is not produced by the parser.
        /// </summary>
        public string UsageHelp => @"LiveStats AutoUpdater Options Help
QuadeTra

ERROR(S):
  --CurrentVersion required option is missing.
  --IsDataCleardownRequired required option is missing.
  --PackageDownloadUrl required option is missing.


  --ProductId                  Required. Product ID to update.
  --ProductDisplayName         Required. Product display name.
  --ApplicationDataFolder      Required. The folder in which the users saved data is stored. This should be in 
                               ProgramData/QuadeTra/{product}/Data
  --CurrentVersion             Required. The currently installed version of the application.
  --CurrentVersion             Required. The version of the application we are updating to.
  --IsDataCleardownRequired    Required. If set to true, the application data folder will be deleted. It is here to 
                               support breaking changes to the internal data structres.
  --PackageDownloadUrl            Required. Uri to MSI to download.
";
        /// <summary>
        /// This has no initializer, so the command is null.
        /// </summary>
        public RelayCommand ExitApplicationCommand { get; }
    }
}
