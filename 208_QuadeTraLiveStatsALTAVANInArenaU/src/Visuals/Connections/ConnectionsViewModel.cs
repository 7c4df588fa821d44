/*
 * Drives the screen listing the output connections of one sport: it loads them from the
 * repository, gives each a status, and turns user commands into calls on the connection service.
 * The sport arrives through OnNavigatedTo, which must run before any command, because creating,
 * editing and closing all use that stored sportType. Creating, editing, enabling and disabling end
 * in FillConnections, which rebuilds Connections from the repository and the publishing service's
 * error and running state. Status changes raised by the publishing service also trigger that
 * rebuild, marshalled to the UI thread.
 */
using System;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Threading;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Output;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Publishing;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure.Wpf.Navigation;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Connections.Edits;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Errors;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Statuses;
namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Connections
{
	public class ConnectionsViewModel : ViewModelBase, IConnectionsViewModel, INavigationViewModel
	{
		private readonly RegionManager regionManager;
		private readonly OutputConnectionService outputConnectionService;
		private readonly OutputConnectionRepository outputConnectionRepository;
		private readonly IPublishingService publishingService;
		/// <summary>
		/// Set only by OnNavigatedTo; it decides which connections are loaded and is passed on when
		/// creating, updating and closing.
		/// </summary>
		private SportType sportType;
		private Guid selectedConnectionId;
		public RelayCommand NewConnectionCommand { get; }
		public RelayCommand<ConnectionViewModel> RemoveConnectionCommand { get; }
		public RelayCommand<ConnectionViewModel> EditConnectionCommand { get; }
		public RelayCommand<ConnectionViewModel> EnableConnectionCommand { get; }
		public RelayCommand<ConnectionViewModel> DisableConnectionCommand { get; }
		public RelayCommand<ConnectionViewModel> ShowConnectionErrorCommand { get; }
		public RelayCommand CloseCommand { get; }
		public ObservableCollection<ConnectionViewModel> Connections { get; }

		public Guid SelectedConnectionId
		{
			get { return selectedConnectionId; }
			set { Set(() => SelectedConnectionId, ref selectedConnectionId, value); }
		}
		public ConnectionsViewModel(RegionManager regionManager,
			OutputConnectionService outputConnectionService,
			OutputConnectionRepository outputConnectionRepository,
			IPublishingService publishingService)
		{
			Guard.ArgumentNotNull(regionManager, nameof(regionManager));
			Guard.ArgumentNotNull(outputConnectionService, nameof(outputConnectionService));
			Guard.ArgumentNotNull(outputConnectionRepository, nameof(outputConnectionRepository));
			Guard.ArgumentNotNull(publishingService, nameof(publishingService));

			this.regionManager = regionManager;
			this.outputConnectionService = outputConnectionService;
			this.outputConnectionRepository = outputConnectionRepository;
			this.publishingService = publishingService;

			NewConnectionCommand = new RelayCommand(HandleNewConnectionCommand);
			EditConnectionCommand = new RelayCommand<ConnectionViewModel>(HandleEditConnectionCommand);
			RemoveConnectionCommand = new RelayCommand<ConnectionViewModel>(HandleRemoveConnectionCommand);

			CloseCommand = new RelayCommand(HandleCloseCommand);

			EnableConnectionCommand = new RelayCommand<ConnectionViewModel>(HandleEnableConnectionCommand);
			DisableConnectionCommand = new RelayCommand<ConnectionViewModel>(HandleDisableConnectionCommand);

			ShowConnectionErrorCommand = new RelayCommand<ConnectionViewModel>(HandleShowConnectionErrorCommand);

			Connections = new ObservableCollection<ConnectionViewModel>();

			// Each publisher status change rebuilds the list, so the shown statuses follow the
			// service without polling.
			publishingService.StatusChanged += HandlePublisherStatusChanged;
		}

		private void HandlePublisherStatusChanged(object sender, PublishingServiceStatusChangedArgs e)
		{
			// The event may arrive off the UI thread; CheckBeginInvokeOnUI runs FillConnections at
			// once when already on the dispatcher thread and otherwise queues it there, since the
			// bound ObservableCollection must be changed on the UI thread.
			DispatcherHelper.CheckBeginInvokeOnUI(FillConnections);
		}

		private void HandleDisableConnectionCommand(ConnectionViewModel connection)
		{
			if (connection == null) return;

			outputConnectionService.DisableConnection(connection.Id);
			// Setting Enabled gives immediate feedback, but FillConnections then replaces every
			// item with fresh objects read from the repository.
			connection.Enabled = false;
			FillConnections();
		}

		private void HandleEnableConnectionCommand(ConnectionViewModel connection)
		{
			if (connection == null) return;

			outputConnectionService.EnableConnection(connection.Id);
			connection.Enabled = true;
			FillConnections();
		}

		private void HandleNewConnectionCommand()
		{
			// The dialog receives the current sport as its parameter and reports back through the
			// callback; a result that is cancelled or not marked new leaves everything unchanged.
			regionManager.OpenDialog<ConnectionEditView>(sportType, parameter =>
			{
				var result = (ConnectionEditViewModel.ConnectionEditViewModelResult) parameter;
				if (result.IsCancelled || !result.IsNew) return;

				var connection = result.Connection;

				// The connection is stored under this screen's sportType, not any sport held on
				// the returned view model.
				outputConnectionService.CreateConnection(connection.Id, connection.Title, connection.Location,
					connection.Username, connection.Password, connection.Type, sportType, connection.Format,
					connection.FileNameMode, connection.CustomFileName);

				FillConnections();
			});
		}

		private void HandleEditConnectionCommand(ConnectionViewModel connection)
		{
			// The existing view model is passed to the dialog; the callback ignores cancelled and
			// new results, removes when the dialog reports removal, and otherwise updates.
			regionManager.OpenDialog<ConnectionEditView>(connection, parameter =>
			{
				var result = (ConnectionEditViewModel.ConnectionEditViewModelResult) parameter;
				if (result.IsCancelled) return;

				if (result.IsNew) return;

				if (result.IsRemoved)
				{
					// Removal uses the id of the item that was opened, while an update uses the id
					// on the returned edited connection.
					outputConnectionService.RemoveConnection(connection.Id);
				}
				else
				{
					var editedConnection = result.Connection;

					outputConnectionService.UpdateConnection(editedConnection.Id, editedConnection.Title,
						editedConnection.Location, editedConnection.Username, editedConnection.Password,
						editedConnection.Type, sportType, editedConnection.Format, editedConnection.FileNameMode,
						editedConnection.CustomFileName);
				}

				FillConnections();
			});
		}

		private void HandleRemoveConnectionCommand(ConnectionViewModel connection)
		{
			if (connection == null) return;
			outputConnectionService.RemoveConnection(connection.Id);
			// This command does not reload: it deletes through the service and drops only this
			// item from Connections, so the other items keep their current objects and statuses.
			Connections.Remove(connection);
		}

		private void HandleShowConnectionErrorCommand(ConnectionViewModel connection)
		{
			// Shows the connection's location and last error; the empty callback means closing the
			// dialog changes nothing here.
			regionManager.OpenDialog<ErrorView>(new ErrorDetails(connection.Location, connection.ErrorMessage), _ => { });
		}

		private void HandleCloseCommand()
		{
			// Closing returns to the status view, handing over the current sport.
			regionManager.NavigateTo<StatusView>(sportType);
		}
		public void OnNavigatedTo(object parameter)
		{
			// The parameter must be a SportType or the cast throws; it is stored before
			// FillConnections because the load filters by it.
			sportType = (SportType) parameter;

			FillConnections();
		}

		private void FillConnections()
		{
			// Clearing and re-adding instead of updating in place replaces every
			// ConnectionViewModel on each refresh, so objects held from an earlier fill are no
			// longer in Connections.
			Connections.Clear();

			// Items are added in the order the repository returns them.
			var orderedConnections = outputConnectionRepository.GetConnections(sportType);

			foreach (var connection in orderedConnections)
			{
				// A null or empty string from the publishing service means the connection has no
				// recorded error.
				var errorMessage = publishingService.GetLastErrorForConnection(connection.Id);

				// Precedence is error, then disabled, then stopped service, then running: an
				// enabled connection with an error while the service is stopped shows Failing, and
				// a disabled one without an error shows Disabled even while the service runs.
				OutputStatusViewModel GetCurrentConnectionOutputStatus()
				{
					if (!string.IsNullOrEmpty(errorMessage)) return OutputStatusViewModel.Failing;
					if (!connection.IsEnabled) return OutputStatusViewModel.Disabled;
					if (!publishingService.IsRunning) return OutputStatusViewModel.Stopped;

					return OutputStatusViewModel.Running;
				}

				// Each item copies the repository record's fields, with User mapped to Username
				// and OutputType to Type.
				Connections.Add(new ConnectionViewModel
				{
					SportType = connection.SportType,
					Enabled = connection.IsEnabled,
					Id = connection.Id,
					Location = connection.Location,
					Password = connection.Password,
					Title = connection.Title,
					Type = connection.OutputType,
					Username = connection.User,
					ErrorMessage = errorMessage,
					Status = GetCurrentConnectionOutputStatus(),
					Format = connection.Format,
					FileNameMode = connection.FileNameMode,
					CustomFileName = connection.CustomFileName
				});
			}
		}

		public void OnNavigatedFrom(object parameter)
		{
		}
	}
}
