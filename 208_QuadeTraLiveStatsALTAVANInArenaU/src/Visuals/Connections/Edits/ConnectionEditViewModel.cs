/*
 * Backs the dialog that creates, edits or removes one output connection. OnOpened fills the format
 * and connection-type lists, then either loads an existing ConnectionViewModel or takes a
 * SportType for a new one, and finally builds the file-name modes, whose default prefix depends on
 * that sport. Setting the output format or file-name mode recomputes the sample file name shown to
 * the user and keeps a custom name's extension in step with the format. Save checks the fields,
 * writes them into the loaded connection or a newly created one, and reports the outcome through
 * OnClosed as a ConnectionEditViewModelResult; Close and Remove report through the same event.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Helpers;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Output;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure.Wpf.Navigation;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Connections.Edits
{
    public class ConnectionEditViewModel : ViewModelBase, IConnectionEditViewModel, IDialogViewModel
    {
        public event Action<object> OnClosed;
        public RelayCommand SaveCommand { get; }
        public RelayCommand CloseCommand { get; }
        public RelayCommand RemoveCommand { get; }
        public RelayCommand BrowseCommand { get; }
        public ObservableCollection<ConnectionTypeViewModel> ConnectionTypes { get; }

        private SportType sportType;
        public SportType SportType
        {
            get => sportType;
            set => Set(() => SportType, ref sportType, value);
        }

        /// <summary>
        /// The connection being edited; null when the dialog was opened for a new connection, until
        /// Save builds one. Save writes into this same instance, so a connection passed to OnOpened
        /// is changed in place.
        /// </summary>
        private ConnectionViewModel connection;
        private string connectionTitle;
        public string ConnectionTitle
        {
            get => connectionTitle;
            set => Set(() => ConnectionTitle, ref connectionTitle, value);
        }

        private string connectionLocation;
        public string ConnectionLocation
        {
            get => connectionLocation;
            set => Set(() => ConnectionLocation, ref connectionLocation, value);
        }

        private string connectionUsername;
        public string ConnectionUsername
        {
            get => connectionUsername;
            set => Set(() => ConnectionUsername, ref connectionUsername, value);
        }

        private string connectionPassword;
        public string ConnectionPassword
        {
            get => connectionPassword;
            set => Set(() => ConnectionPassword, ref connectionPassword, value);
        }

        private bool isNewConnection;
        public bool IsNewConnection
        {
            get => isNewConnection;
            set => Set(() => IsNewConnection, ref isNewConnection, value);
        }

        private OutputType selectedConnectionTypeId;
        public OutputType SelectedConnectionTypeId
        {
            get => selectedConnectionTypeId;
            set => Set(() => SelectedConnectionTypeId, ref selectedConnectionTypeId, value);
        }

        public ObservableCollection<OutputFormatViewModel> OutputFormats { get; }

        private OutputFormat selectedOutputFormat;
        public OutputFormat SelectedOutputFormat
        {
            get => selectedOutputFormat;
            set
            {
                // Set returns false when the value is unchanged, so the sample and extension are
                // recomputed only on a real change. AdjustCustomFileNameExtension runs here even
                // outside Custom mode and looks the new format up in OutputFormats, which must
                // already hold it.
                if (Set(() => SelectedOutputFormat, ref selectedOutputFormat, value))
                {
                    UpdateFileNameSample();
                    AdjustCustomFileNameExtension();
                }
            }
        }

        private FileNameMode selectedFileNameMode;
        public FileNameMode SelectedFileNameMode
        {
            get => selectedFileNameMode;
            set
            {
                if (Set(() => SelectedFileNameMode, ref selectedFileNameMode, value))
                {
                    UpdateFileNameSample();
                    if (IsCustomFileName)
                    {
                        AdjustCustomFileNameExtension();
                    }

                    // IsCustomFileName is computed from the mode, so its change has to be raised
                    // here for bindings to see it.
                    RaisePropertyChanged(() => IsCustomFileName);
                }
            }
        }

        /// <summary>
        /// Builds the sample from the selected mode's SampleFileName plus the selected format's
        /// extension; for example, Default mode for basketball with the Serial format gives
        /// "bbgame" + ".sb" = "bbgame.sb". Custom mode's sample is shown as it is, with no
        /// extension. While FileNameModes is still empty, both the sample and the description
        /// become null.
        /// </summary>
        private void UpdateFileNameSample()
        {
            FileNameModeViewModel mode = FileNameModes.FirstOrDefault(m => m.Id == SelectedFileNameMode);

            string sample = mode?.SampleFileName;
            if (!string.IsNullOrWhiteSpace(sample) && SelectedFileNameMode != FileNameMode.Custom)
            {
                OutputFormatViewModel selectedFormat = OutputFormats.FirstOrDefault(x => x.Id == SelectedOutputFormat);
                if (selectedFormat == null)
                {
                    // No format matches the selection, so the sample falls back to the XML
                    // extension.
                    sample += ".xml";
                }
                else
                {
                    sample += selectedFormat.FileExtension;
                }
            }

            FileNameSample = sample;
            FileNameModeDescription = mode?.Description;
        }

        private string fileNameSample;

        public string FileNameSample
        {
            get => fileNameSample;
            private set => Set(() => FileNameSample, ref fileNameSample, value);
        }

        private string fileNameModeDescription;

        public string FileNameModeDescription
        {
            get => fileNameModeDescription;
            private set => Set(() => FileNameModeDescription, ref fileNameModeDescription, value);
        }

        private string customFileName;

        public string CustomFileName
        {
            get => customFileName;
            set
            {
                if (Set(() => CustomFileName, ref customFileName, value))
                {
                    AdjustCustomFileNameExtension();
                }
            }
        }

        /// <summary>
        /// Derived from SelectedFileNameMode; its change notification is raised by that property's
        /// setter.
        /// </summary>
        public bool IsCustomFileName => SelectedFileNameMode == FileNameMode.Custom;

        public ObservableCollection<FileNameModeViewModel> FileNameModes { get; }

        /// <summary>
        /// Only wires the commands and creates empty lists; the lists are filled in OnOpened, which
        /// must run before any format-dependent logic is used.
        /// </summary>
        public ConnectionEditViewModel()
        {
            SaveCommand = new RelayCommand(HandleSaveConnectionCommand);
            CloseCommand = new RelayCommand(HandleCloseCommand);
            RemoveCommand = new RelayCommand(HandleRemoveCommand);
            BrowseCommand = new RelayCommand(HandleBrowseCommand);

            ConnectionTypes = new ObservableCollection<ConnectionTypeViewModel>();
            OutputFormats = new ObservableCollection<OutputFormatViewModel>();
            FileNameModes = new ObservableCollection<FileNameModeViewModel>();

            // If this changes the mode, the setter runs while FileNameModes is empty, so the
            // sample stays null until PopulateFileNameModes refreshes it.
            SelectedFileNameMode = FileNameMode.UseGameNumber;
        }

        private void HandleSaveConnectionCommand()
        {
            // Invalid input makes Save a silent no-op: OnClosed is not raised and the fields keep
            // their values.
            if (string.IsNullOrWhiteSpace(ConnectionTitle) || string.IsNullOrWhiteSpace(ConnectionLocation))
            {
                return;
            }

            // FTP connections also need a username, and their location is passed through
            // FtpUrlHelper.AdjustFtpUrl; the returned value replaces it before it is stored.
            if (selectedConnectionTypeId == OutputType.Ftp)
            {
                if (string.IsNullOrWhiteSpace(connectionUsername))
                {
                    return;
                }

                ConnectionLocation = FtpUrlHelper.AdjustFtpUrl(ConnectionLocation);
            }

            if (IsCustomFileName)
            {
                if (string.IsNullOrWhiteSpace(CustomFileName))
                {
                    return;
                }

                // Re-applies the extension rule so the stored custom name matches the chosen
                // format.
                AdjustCustomFileNameExtension();
            }

            // A new connection starts enabled with a fresh Guid; an existing one keeps its Id and
            // Enabled flag.
            var isNew = connection == null;
            if (isNew)
            {
                connection = new ConnectionViewModel
                {
                    Enabled = true,
                    Id = Guid.NewGuid()
                };
            }

            // CustomFileName is copied whatever the mode, so a name typed under Custom is kept
            // even when another mode is saved.
            connection.SportType = sportType;
            connection.Location = ConnectionLocation;
            connection.Password = ConnectionPassword;
            connection.Title = ConnectionTitle;
            connection.Type = SelectedConnectionTypeId;
            connection.Username = ConnectionUsername;
            connection.Format = SelectedOutputFormat;
            connection.FileNameMode = SelectedFileNameMode;
            connection.CustomFileName = CustomFileName;

            // isNew is true only when this Save created the connection, letting the handler tell
            // an added connection from an edited one.
            OnClosed?.Invoke(ConnectionEditViewModelResult.Create(connection, isNew, isRemoved: false));
        }

        /// <summary>
        /// Makes CustomFileName end with the selected format's extension, compared
        /// case-insensitively. A name with no extension, or with another listed format's extension,
        /// has it replaced, e.g. "game.xml" under Serial becomes "game.sb"; any other extension is
        /// kept and the format's is appended, e.g. "game.v2" under Xml becomes "game.v2.xml".
        /// Assigning CustomFileName re-enters this method through its setter, which then finds the
        /// extension matching and returns. First throws if the selected format is not in
        /// OutputFormats.
        /// </summary>
        private void AdjustCustomFileNameExtension()
        {
            string currentExtension = Path.GetExtension(CustomFileName);
            OutputFormatViewModel selectedFormat = OutputFormats.First(f => f.Id == SelectedOutputFormat);

            if (string.Equals(currentExtension, selectedFormat.FileExtension, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            if (string.IsNullOrEmpty(currentExtension) ||
                OutputFormats.Any(f => string.Equals(f.FileExtension, currentExtension, StringComparison.OrdinalIgnoreCase)))
            {
                CustomFileName = Path.ChangeExtension(CustomFileName, selectedFormat.FileExtension);
            }
            else
            {
                CustomFileName += selectedFormat.FileExtension;
            }
        }

        /// <summary>
        /// Carries the dialog's outcome to OnClosed handlers: cancelled, removed, or saved, with
        /// IsNew telling a created connection from an edited one.
        /// </summary>
        public class ConnectionEditViewModelResult
        {
            /// <summary>
            /// One shared instance is returned for every cancel; its Connection is null.
            /// </summary>
            public static readonly ConnectionEditViewModelResult Cancelled = new ConnectionEditViewModelResult { IsCancelled = true };
            public bool IsCancelled { get; private set; }
            public bool IsNew { get; private set; }
            public bool IsRemoved { get; set; }
            public ConnectionViewModel Connection { get; private set; }

            public static ConnectionEditViewModelResult Create(ConnectionViewModel connection, bool isNew, bool isRemoved)
            {
                return new ConnectionEditViewModelResult
                {
                    Connection = connection,
                    IsNew = isNew,
                    IsRemoved = isRemoved,
                    IsCancelled = false
                };
            }
        }

        private void HandleCloseCommand()
        {
            OnClosed?.Invoke(ConnectionEditViewModelResult.Cancelled);
        }

        private void HandleRemoveCommand()
        {
            // When the dialog was opened for a new connection, Connection in this result is null.
            OnClosed?.Invoke(ConnectionEditViewModelResult.Create(connection, false, true));
        }

        /// <summary>
        /// Opens the folder picker at the current location when that is an existing directory, and
        /// replaces the location only when the user confirms with OK; the using block disposes the
        /// dialog.
        /// </summary>
        private void HandleBrowseCommand()
        {
            using (var dialog = new FolderBrowserDialog())
            {
                if (Directory.Exists(ConnectionLocation))
                {
                    dialog.SelectedPath = ConnectionLocation;
                }

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    ConnectionLocation = dialog.SelectedPath;
                }
            }
        }

        /// <summary>
        /// Order matters: the formats must exist before a saved format is loaded, since the format
        /// setter looks it up, and the file-name modes are built last because their prefix depends
        /// on SportType.
        /// </summary>
        public void OnOpened(object parameter)
        {
            PopulateConnectionTypes();
            PopulateOutputFormats();

            // A ConnectionViewModel means edit; anything else must be a boxed SportType for a new
            // connection, or the cast below throws.
            var connectionViewModel = parameter as ConnectionViewModel;
            if (connectionViewModel != null)
            {
                this.connection = connectionViewModel;
                this.SportType = this.connection.SportType;
                this.ConnectionLocation = connectionViewModel.Location;
                this.ConnectionPassword = connectionViewModel.Password;
                this.ConnectionTitle = connectionViewModel.Title;
                this.SelectedConnectionTypeId = connectionViewModel.Type;
                this.ConnectionUsername = connectionViewModel.Username;
                // The format is loaded before CustomFileName, so the custom name's extension is
                // checked against the saved format.
                this.SelectedOutputFormat = connectionViewModel.Format;
                this.SelectedFileNameMode = connectionViewModel.FileNameMode;
                this.CustomFileName = connectionViewModel.CustomFileName;
            }
            else
            {
                this.SportType = (SportType)parameter;
                this.SelectedFileNameMode = FileNameMode.UseGameNumber;
            }

            // Set after loading: true only when no connection was passed in.
            IsNewConnection = connection == null;

            PopulateFileNameModes();
        }

        /// <summary>
        /// Lists the two formats in a fixed order; their extensions are the ones
        /// AdjustCustomFileNameExtension recognises and replaces.
        /// </summary>
        private void PopulateOutputFormats()
        {
            OutputFormats.Add(new OutputFormatViewModel
            {
                Id = OutputFormat.Xml,
                Title = "STAT CREW XML",
                FileExtension = ".xml"
            });

            OutputFormats.Add(new OutputFormatViewModel
            {
                Id = OutputFormat.Serial,
                Title = "STAT CREW SERIAL SCOREBOARD",
                FileExtension = ".sb"
            });
        }

        /// <summary>
        /// Builds the five modes with samples based on the sport prefix; for Soccer the Default
        /// sample is "sogame" and the Game ID sample "sogame_######". The format extension is added
        /// later by UpdateFileNameSample.
        /// </summary>
        private void PopulateFileNameModes()
        {
            string prefix = GetOutputFileNameDefaultPrefix();

            FileNameModes.Add(new FileNameModeViewModel(
                FileNameMode.Default,
                $"Use Default File Name",
                prefix,
                $"File name will read \"{prefix}.xml\" or \"{prefix}.sb\", depending on the chosen output format."));

            FileNameModes.Add(new FileNameModeViewModel(
                FileNameMode.UseGameNumber,
                    $"Use Game Number",
                    $"#####",
                    $"“####” auto fills with Game Number Field. ALTAVAN LiveStats -> Game -> Game Information -> Game Number field."));

            FileNameModes.Add(new FileNameModeViewModel(
                FileNameMode.UseExternalId,
                $"Use ALTAVAN Game ID",
                $"{prefix}_######",
                $"“####” auto fills with ALTAVAN Game ID. LiveStats -> Help -> Game Information -> Conference Game ID (note: not available for practice games)."));

            FileNameModes.Add(new FileNameModeViewModel(
                FileNameMode.UseMatchId,
                    $"Use Match ID (QuadeTra)",
                    $"{prefix}_######",
                    $"“####” auto fills with Match ID. This option should only be used in the rare instance when ALTAVAN Game ID is not present."));

            FileNameModes.Add(new FileNameModeViewModel(
                FileNameMode.Custom,
                $"Custom File Name",
                $"<user-specified>",
                $"This can be any alpha-numeric combination."));

            // Refreshes the sample and description now that the modes exist, since earlier mode
            // setter calls found the list empty.
            UpdateFileNameSample();
        }

        /// <summary>
        /// Adds one entry per OutputType value, titled with its upper-cased name, so Ftp becomes
        /// "FTP".
        /// </summary>
        private void PopulateConnectionTypes()
        {
            foreach (var connectionTypeViewModel in Enum.GetValues(typeof(OutputType)).Cast<OutputType>().Select(x => new ConnectionTypeViewModel
            {
                Id = x,
                Title = x.ToString().ToUpperInvariant()
            }))
            {
                ConnectionTypes.Add(connectionTypeViewModel);
            }
        }

        /// <summary>
        /// Maps each listed sport to its default file-name prefix; any other SportType throws, so
        /// OnOpened fails for a sport not listed here.
        /// </summary>
        private string GetOutputFileNameDefaultPrefix()
        {
            switch (SportType)
            {
                case SportType.Basketball:
                    return "bbgame";
                case SportType.Soccer:
                    return "sogame";
                case SportType.Football:
                    return "fbgame";
                case SportType.Volleyball:
                    return "vbgame";
                case SportType.IceHockey:
                    return "hkgame";
                default:
                    throw new InvalidOperationException($"Unexpected Sport Type encountered: {SportType}.");
            }
        }
    }
}
