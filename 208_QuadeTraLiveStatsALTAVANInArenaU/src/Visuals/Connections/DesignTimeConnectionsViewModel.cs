/*
 * Supplies fixed sample data through IConnectionsViewModel, so a connections view can show filled
 * fields, a list and a type picker with no live back end behind it. The constructor sets the
 * editor fields, builds two sample connections and two connection types, then selects the first of
 * each by copying its id into the selection properties. Every property is a plain auto-property
 * with no change notification, so values assigned later raise no binding updates. Each command has
 * an empty body, so invoking one changes nothing.
 */
using System;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight.Command;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Output;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Connections
{
    public class DesignTimeConnectionsViewModel : IConnectionsViewModel
    {
        public DesignTimeConnectionsViewModel()
        {
            ConnectionTitle = "New connection 1";
            ConnectionLocation = @"c:\xml";
            ConnectionPassword = @"P@55w0rd123";
            ConnectionUsername = @"user4232";

            // The first entry shows the disabled state with an error message, while the second is
            // enabled and leaves Status and ErrorMessage at their defaults, so both states appear
            // side by side.
            Connections = new ObservableCollection<ConnectionViewModel>
            {
                new ConnectionViewModel {
                    Id = Guid.NewGuid(),
                    Title = "New connection 1",
                    Type = OutputType.Folder,
                    Location = @"c:\xml",
                    Password = @"S0meP@55w0rd",
                    Username = @"user3213",
                    Enabled = false, 
                    Status  = OutputStatusViewModel.Disabled,
                    ErrorMessage = "Invalid path."
                },
                new ConnectionViewModel {
                    Id = Guid.NewGuid(),
                    Title = "New connection 1",
                    Type = OutputType.Folder,
                    Location = @"c:\xml",
                    Password = @"P@55w0rd123",
                    Username = @"user4232",
                    Enabled = true
                }
            };

            // This must follow the collection fill, because indexing an empty collection throws.
            // The selection matches by Guid, and the ids are new on every construction.
            SelectedConnectionId = Connections[0].Id;

            ConnectionTypes = new ObservableCollection<ConnectionTypeViewModel>
            {
                new ConnectionTypeViewModel {Id = OutputType.Folder, Title  = "Folder"},
                new ConnectionTypeViewModel {Id = OutputType.Ftp, Title  = "FTP"}
            };

            // This picks OutputType.Folder, the first entry, so the type picker opens on Folder.
            SelectedConnectionTypeId = ConnectionTypes[0].Id;
        }

        public string ConnectionTitle { get; set; }
        public string ConnectionLocation { get; set; }
        public string ConnectionUsername { get; set; }
        public string ConnectionPassword { get; set; }
        public Guid SelectedConnectionId { get; set; }
        public ObservableCollection<ConnectionViewModel> Connections { get; }
        public OutputType SelectedConnectionTypeId { get; set; }
        public ObservableCollection<ConnectionTypeViewModel> ConnectionTypes { get; }

        /// <summary>
        /// No canExecute delegate is passed, so the command reports itself executable, but its
        /// empty action leaves all state unchanged.
        /// </summary>
        public RelayCommand NewConnectionCommand { get; } = new RelayCommand(() => { }, false);
        public RelayCommand SaveConnectionCommand { get; } = new RelayCommand(() => { }, false);
        /// <summary>
        /// The generic commands take the ConnectionViewModel they act on and ignore it.
        /// </summary>
        public RelayCommand<ConnectionViewModel> EditConnectionCommand { get; } = new RelayCommand<ConnectionViewModel>(x => { }, false);
        public RelayCommand<ConnectionViewModel> RemoveConnectionCommand { get; } = new RelayCommand<ConnectionViewModel>(x => { }, false);
        public RelayCommand<ConnectionViewModel> EnableConnectionCommand { get; } = new RelayCommand<ConnectionViewModel>(x => { }, false);
        public RelayCommand<ConnectionViewModel> DisableConnectionCommand { get; } = new RelayCommand<ConnectionViewModel>(x => { }, false);
        public RelayCommand<ConnectionViewModel> ShowConnectionErrorCommand { get; } = new RelayCommand<ConnectionViewModel>(x => { }, false);
        public RelayCommand CloseCommand { get; } = new RelayCommand(() => { }, false);
        public RelayCommand TestConnectionCommand { get; } = new RelayCommand(() => { }, false);
    }
}
