/*
 * SignalR hub that checks statisticians against the statistician network client and opens the
 * registration website in the local browser. Verify returns one view model per input entry, in
 * input order.
 */
using System;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.StatisticianNetwork;
using QuadeTra.LiveStats.Basketball.Hubs.Properties;
using Microsoft.AspNetCore.SignalR;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Basketball.Hubs.StatisticianNetwork
{
	public class StatisticianNetworkHub : Hub
	{
		private readonly IStatisticianNetworkClient _client;
		private readonly ILiveStatsEnvironment _environment;

		public StatisticianNetworkHub(IStatisticianNetworkClient client, ILiveStatsEnvironment environment)
		{
			_client = client;
			_environment = environment;
		}

		/// <summary>
		/// Entries are verified one at a time, each awaited before the next, so the total time
		/// grows with the list length. Duplicate entries are verified again, and a null array
		/// throws.
		/// </summary>
		public async Task<StatisticianNetworkResponseViewModel[]> Verify(RequestMetadata requestMetadata, string[] idOrEmails)
		{
			var list = new System.Collections.Generic.List<StatisticianNetworkResponseViewModel>();

			foreach (var id in idOrEmails)
			{
				var opResult = await _client.Verify(id);
				list.Add(new StatisticianNetworkResponseViewModel(opResult, id));
			}

			return list.ToArray();
		}

		public void OpenRegistrationWebsite(RequestMetadata requestMetadata)
		{
			OpenWebSite(_environment.Configuration.StatisticianNetworkRegistrationUrl);
		}

		private void OpenWebSite(string webSiteUrl)
		{
			try
			{
				// UseShellExecute is required for a URL to open in the default browser, because
				// .NET Core defaults this setting to false.
				Process.Start(new ProcessStartInfo(webSiteUrl) { UseShellExecute = true });
			}
			catch (Exception ex)
			{
				_logger.Error(ex, "Failed to open specified URL in browser.");

				// The failure is logged and then surfaced to the client as a hub failure with a
				// localized message.
				throw HubHelper.Failure(Resources.Support_Couldn_t_open_specified_web_site, ex);
			}
		}

		private static readonly ILogger _logger = LoggerManager.GetLogger<StatisticianNetworkHub>();
	}
}
