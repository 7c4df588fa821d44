/*
 * Contract for the connections list page. The selection is tracked by a Guid identifier beside the
 * observable list. The per-item commands take the ConnectionViewModel they act on as their
 * parameter, while creating and closing take none.
 */
using System;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight.Command;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Connections
{
    /// <summary>
    /// What the output connections page binds to.
    /// </summary>
    public interface IConnectionsViewModel
    {
        Guid SelectedConnectionId { get; set; }
        ObservableCollection<ConnectionViewModel> Connections { get; }
        RelayCommand NewConnectionCommand { get; }
        RelayCommand<ConnectionViewModel> EditConnectionCommand { get; }
        RelayCommand<ConnectionViewModel> RemoveConnectionCommand { get; }
        RelayCommand<ConnectionViewModel> EnableConnectionCommand { get; }
        RelayCommand<ConnectionViewModel> DisableConnectionCommand { get; }
        RelayCommand<ConnectionViewModel> ShowConnectionErrorCommand { get; }
        RelayCommand CloseCommand { get; }
    }
}
