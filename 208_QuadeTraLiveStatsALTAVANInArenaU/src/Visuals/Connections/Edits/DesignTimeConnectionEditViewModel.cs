/*
 * Provides a fully populated edit-dialog model with the same interfaces as
 * ConnectionEditViewModel, so a view can be bound and laid out without running any of its logic.
 * The constructor fills the lists and selects the first connection type, format and file-name
 * mode. The properties are plain auto-properties, so changing a selection updates nothing else,
 * and the commands, OnOpened and the OnClosed event do nothing.
 */
using System;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight.Command;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Output;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure.Wpf.Navigation;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Connections.Edits
{
    public class DesignTimeConnectionEditViewModel : IConnectionEditViewModel, IDialogViewModel
    {
        public SportType SportType { get; set; }

        public string ConnectionTitle { get; set; }

        public string ConnectionLocation { get; set; }

        public string ConnectionUsername { get; set; }

        public string ConnectionPassword { get; set; }

        /// <summary>
        /// Always false, so the view shows the state for editing an existing connection.
        /// </summary>
        public bool IsNewConnection => false;

        public OutputType SelectedConnectionTypeId { get; set; }

        public ObservableCollection<ConnectionTypeViewModel> ConnectionTypes { get; }

        public OutputFormat SelectedOutputFormat { get; set; }

        public ObservableCollection<OutputFormatViewModel> OutputFormats { get; }

        public FileNameMode SelectedFileNameMode { get; set; }
        public ObservableCollection<FileNameModeViewModel> FileNameModes { get; }
        /// <summary>
        /// FileNameSample and FileNameModeDescription are get-only and set once in the constructor;
        /// they do not follow SelectedFileNameMode.
        /// </summary>
        public string FileNameSample { get; }
        public string FileNameModeDescription { get; }
        public string CustomFileName { get; set; }
        /// <summary>
        /// Unlike most values here this one is computed, so it does track SelectedFileNameMode.
        /// </summary>
        public bool IsCustomFileName => SelectedFileNameMode == FileNameMode.Custom;

        /// <summary>
        /// Each command runs an empty action.
        /// </summary>
        public RelayCommand SaveCommand { get; } = new RelayCommand(() => { });

        public RelayCommand CloseCommand { get; } = new RelayCommand(() => { });

        public RelayCommand BrowseCommand { get; } = new RelayCommand(() => { });

        public RelayCommand RemoveCommand { get; } = new RelayCommand(() => { });

        public DesignTimeConnectionEditViewModel()
        {
            SportType = SportType.Basketball;

            ConnectionTypes = new ObservableCollection<ConnectionTypeViewModel>
            {
                new ConnectionTypeViewModel
                {
                    Id = OutputType.Folder,
                    Title = "Folder"
                },

                new ConnectionTypeViewModel
                {
                    Id = OutputType.Ftp,
                    Title = "FTP"
                },
            };

            SelectedConnectionTypeId = ConnectionTypes[0].Id;

            // These formats set no FileExtension, so it stays null here.
            OutputFormats = new ObservableCollection<OutputFormatViewModel>
            {
                new OutputFormatViewModel {Id = OutputFormat.Xml, Title = "Stat Crew XML"},
                new OutputFormatViewModel {Id = OutputFormat.Serial, Title = "Stat Crew Serial Scoreboard"}
            };

            SelectedOutputFormat = OutputFormats[0].Id;
            
            FileNameModes = new ObservableCollection<FileNameModeViewModel>
            {
                new FileNameModeViewModel(
                     FileNameMode.Default,
                    $"Use Default File Name",
                    $"bbgame",
                    $"This option will make the file name exactly as displayed in the sample file name."
                ),

                new FileNameModeViewModel(
                    FileNameMode.UseGameNumber,
                    $"Use Game Number",
                    $"#####",
                    $"This option will make the file name whatever you have set up in ALTAVAN LiveStats --> Game --> Game Information --> Game Number field."
                ),

                new FileNameModeViewModel(
                    FileNameMode.UseExternalId,
                    $"Use ALTAVAN Game ID",
                    $"bbgame_######",
                    $"This option will make the file name the ALTAVAN Game ID, which you can find in ALTAVAN LiveStats --> Help --> Game Information --> Conference Game ID (note: this won't work for practice games)."
                ),

                new FileNameModeViewModel(
                    FileNameMode.UseMatchId,
                    $"Use Match ID (QuadeTra)",
                    $"bbgame_######",
                    $"This option should only be used in the rare instance when ALTAVAN Game ID is not present."
                ),

                new FileNameModeViewModel(
                    FileNameMode.Custom,
                    $"Custom File Name",
                    $"<user-specified>",
                    $"This can be any alpha-numeric file name you want."
                ),
            };

            SelectedFileNameMode = FileNameModes[0].Id;

            // Matches the Default mode with the XML format for basketball's "bbgame" prefix.
            FileNameSample = "bbgame.xml";
            CustomFileName = "iau-custom-output-file.xml";
            FileNameModeDescription = FileNameModes[0].Description;
        }

        /// <summary>
        /// Handlers added here are discarded, so OnClosed is never raised.
        /// </summary>
        public event Action<object> OnClosed
        {
            add { }
            remove { }
        }

        /// <summary>
        /// Does nothing; the constructor has already set every value, so the parameter is ignored.
        /// </summary>
        public void OnOpened(object parameter)
        {
        }
    }
}
