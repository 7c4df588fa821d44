/*
 * Contract for editing one output connection. Each selectable setting (connection type, output
 * format, file-name mode) is exposed as a selected value next to an observable collection of
 * choices. Members with only a getter, such as IsNewConnection, FileNameSample and
 * IsCustomFileName, cannot be set through bindings.
 */
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight.Command;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Output;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Connections.Edits
{
    /// <summary>
    /// What the output connection dialog binds to.
    /// </summary>
    public interface IConnectionEditViewModel
    {
        SportType SportType { get; set; }
        string ConnectionTitle { get; set; }
        string ConnectionLocation { get; set; }
        string ConnectionUsername { get; set; }
        string ConnectionPassword { get; set; }
        bool IsNewConnection { get; }
        OutputType SelectedConnectionTypeId { get; set; }
        ObservableCollection<ConnectionTypeViewModel> ConnectionTypes { get; }
        OutputFormat SelectedOutputFormat { get; set; }
        ObservableCollection<OutputFormatViewModel> OutputFormats { get; }
        FileNameMode SelectedFileNameMode { get; set; }
        ObservableCollection<FileNameModeViewModel> FileNameModes { get; }
        string FileNameSample { get; }
        string FileNameModeDescription { get; }
        /// <summary>
        /// The editable file-name text. IsCustomFileName has no setter, so the view cannot switch
        /// custom mode on directly.
        /// </summary>
        string CustomFileName { get; set; }
        bool IsCustomFileName { get; }
        RelayCommand SaveCommand { get; }
        RelayCommand CloseCommand { get; }
        RelayCommand BrowseCommand { get; }
        RelayCommand RemoveCommand { get; }
    }
}
