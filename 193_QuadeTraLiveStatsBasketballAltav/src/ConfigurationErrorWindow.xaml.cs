using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Markup;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavan.WinDesktopApp {
	public class ConfigurationErrorWindow : Window, IComponentConnector {
		private bool _contentLoaded;

		public IEnumerable<string> MissingConfigurationKeys { get; private set; }

		public ConfigurationErrorWindow(IEnumerable<string> missingConfigurationKeys) {
			MissingConfigurationKeys = missingConfigurationKeys;
			InitializeComponent();
		}

		#region Generated

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeComponent() {
			if (_contentLoaded) {
				return;
			}
			_contentLoaded = true;
			var resourceLocater = new Uri("/QuadeTra.LiveStats.Basketball.Altavan.WinDesktopApp;component/configurationerrorwindow.xaml", UriKind.Relative);
			Application.LoadComponent(this, resourceLocater);
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		void IComponentConnector.Connect(int connectionId, object target) {
			_contentLoaded = true;
		}

		#endregion
	}
}
