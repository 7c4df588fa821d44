using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace QuadeTra.LiveStats.Basketball.Altavan.WinDesktopApp {
	public class StartupErrorWindow : Window, IComponentConnector {
		private bool _contentLoaded;

		public string Error { get; private set; }
		public string Details { get; private set; }

		public StartupErrorWindow(string error, string details) {
			WindowStartupLocation = WindowStartupLocation.CenterScreen;
			Error = error;
			Details = details;
			InitializeComponent();
		}

		private void Button_Click(object sender, RoutedEventArgs e) {
			Close();
		}

		public static StartupErrorWindow CreateConfigurationErrorWindow(IEnumerable<string> missingConfigurationKeys) {
			StringBuilder keys = new StringBuilder();
			foreach (var key in missingConfigurationKeys) {
				keys.AppendLine(key);
			}

			return new StartupErrorWindow("The following environment variables are missing:", keys.ToString());
		}

		#region Generated

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeComponent() {
			if (_contentLoaded) {
				return;
			}
			_contentLoaded = true;
			var resourceLocater = new Uri("/QuadeTra.LiveStats.Basketball.Altavan.WinDesktopApp;component/startuperrorwindow.xaml", UriKind.Relative);
			Application.LoadComponent(this, resourceLocater);
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		void IComponentConnector.Connect(int connectionId, object target) {
			switch (connectionId) {
				case 1:
					((Button)target).Click += Button_Click;
					return;
			}
			_contentLoaded = true;
		}

		#endregion
	}
}
