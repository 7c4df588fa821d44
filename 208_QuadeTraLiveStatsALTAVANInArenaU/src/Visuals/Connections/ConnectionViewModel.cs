/*
 * Holds one output connection's settings, current status and last error as bindable properties for
 * the connections screen. Every setter goes through MvvmLight's Set, which stores the value and
 * raises PropertyChanged only when it differs from the old one. FormatShortCode has no field of
 * its own and is computed from format, so the Format setter must announce it as well.
 */
using System;
using GalaSoft.MvvmLight;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Output;
namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Connections
{
	public class ConnectionViewModel : ViewModelBase
	{
		private SportType sportType;
		private Guid id;
		private string title;
		private OutputType type;
		private string location;
		private string username;
		private string password;
		private OutputFormat format;
		private FileNameMode fileNameMode;
		private string customFileName;
		private bool enabled;
		private string errorMessage;
		private OutputStatusViewModel status;

		public SportType SportType
		{
			get { return sportType; }
			set { Set(() => SportType, ref sportType, value); }
		}

		public Guid Id
		{
			get { return id; }
			set { Set(() => Id, ref id, value); }
		}

		public string Title
		{
			get { return title; }
			set { Set(() => Title, ref title, value); }
		}

		public OutputType Type
		{
			get { return type; }
			set { Set(() => Type, ref type, value); }
		}

		public string Location
		{
			get { return location; }
			set { Set(() => Location, ref location, value); }
		}

		public string Username
		{
			get { return username; }
			set { Set(() => Username, ref username, value); }
		}

		public string Password
		{
			get { return password; }
			set { Set(() => Password, ref password, value); }
		}

		public OutputFormat Format
		{
			get { return format; }
			set
			{
				// Set returns true only when the value actually changed, so FormatShortCode is
				// re-announced only on a real change; without this call, bound views would keep
				// showing the previous short code.
				if (Set(() => Format, ref format, value))
				{
					RaisePropertyChanged(() => FormatShortCode);
				}
			}
		}

		/// <summary>
		/// Serial maps to "SB"; every other format, including values added later, maps to
		/// "XML".
		/// </summary>
		public string FormatShortCode
		{
			get
			{
				switch (format)
				{
					case OutputFormat.Serial:
						return "SB";
					default:
						return "XML";
				}
			}
		}

		public FileNameMode FileNameMode
		{
			get { return fileNameMode; }
			set { Set(() => FileNameMode, ref fileNameMode, value); }
		}

		public string CustomFileName
		{
			get { return customFileName; }
			set { Set(() => CustomFileName, ref customFileName, value); }
		}

		public bool Enabled
		{
			get { return enabled; }
			set { Set(() => Enabled, ref enabled, value); }
		}

		/// <summary>
		/// ConnectionsViewModel fills ErrorMessage and Status together, but neither setter updates
		/// the other, so changing one alone leaves them out of step.
		/// </summary>
		public string ErrorMessage
		{
			get { return errorMessage; }
			set { Set(() => ErrorMessage, ref errorMessage, value); }
		}

		public OutputStatusViewModel Status
		{
			get { return status; }
			set { Set(() => Status, ref status, value); }
		}
	}
}
