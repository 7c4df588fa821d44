/*
 * Starts the external updater executable elevated and passes it everything it needs on the command
 * line. BuildArgumentsString turns application and version properties into --Name="value"
 * arguments, taking names from property lambdas through GetPropertyName. EscapeQuotedArgumentValue
 * protects quotes and backslashes in each value. StartProcess then waits two seconds and throws if
 * the process has already exited, so AutoUpdater's Shutdown step is skipped.
 */
using System;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Threading;
using QuadeTra.LiveStats.AutoUpdater.Client.Model;
using QuadeTra.LiveStats.Utils.Extensions;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.AutoUpdater.Client.Services
{
	public class AutoUpdaterProcessLauncher : IAutoUpdaterProcessLauncher
	{
		private static readonly ILogger Logger = LoggerManager.GetLogger<AutoUpdaterProcessLauncher>();

		public void StartProcess(string path, ApplicationDetails applicationDetails, VersionDetails versionDetails)
		{
			// The runas verb, honoured only through shell execution, asks Windows to start the
			// executable elevated; ErrorDialog lets the shell report a failed start itself.
			ProcessStartInfo processStartInfo = new ProcessStartInfo
			{
				FileName = path,
				Arguments = BuildArgumentsString(applicationDetails, versionDetails),
				WindowStyle = ProcessWindowStyle.Normal,
				//We need to shell execute this one for the correct elevation / admin behaviour.
				UseShellExecute = true,
				CreateNoWindow = false,
				ErrorDialog = true,
				Verb = "runas",
			};

			var process = new Process { StartInfo = processStartInfo };

			Logger.Info("Starting updater process. FileName: {0}; Arguments: {1}; Verb: {2}", processStartInfo.FileName, processStartInfo.Arguments, processStartInfo.Verb);

			process.Start();

			// Detect process start fail.
			Thread.Sleep(2.Seconds());
			// The calling thread blocks for two seconds first; a process that exits within that
			// window counts as a failed start whatever its exit code, including 0.
			if (process.HasExited)
			{
				Logger.Error("Update process has exited within 2 seconds of starting. Exit Code: {0}", process.ExitCode);
				throw new Exception($"Update process failed to start. Exit code: {process.ExitCode}");
			}
		}

		private static string BuildArgumentsString(ApplicationDetails applicationDetails, VersionDetails versionDetails)
		{
			var sb = new StringBuilder();

			sb.Append(BuildPropertyArgument(() => applicationDetails.ProductId));
			sb.Append(BuildPropertyArgument(() => applicationDetails.ProductDisplayName));
			sb.Append(BuildPropertyArgument(() => applicationDetails.UpgradeCode));
			sb.Append(BuildPropertyArgument(() => applicationDetails.ApplicationDataFolder));
			sb.Append(BuildPropertyArgument(() => versionDetails.PackageDownloadUrl));
			sb.Append(BuildPropertyArgument(() => versionDetails.PackageSizeBytes));
			sb.Append(BuildPropertyArgument(() => versionDetails.IsDataCleardownRequired));

			sb.Append(BuildPropertyArgument("CurrentVersion", applicationDetails.Version.ToString()));
			sb.Append(BuildPropertyArgument("UpdatingToVersion", versionDetails.Version.ToString()));
			// Falls back to the entry assembly's location when ApplicationExePath is null or
			// empty.
			sb.Append(BuildPropertyArgument("ApplicationExePath", string.IsNullOrEmpty(applicationDetails.ApplicationExePath) ? Assembly.GetEntryAssembly().Location : applicationDetails.ApplicationExePath));
			sb.Append(BuildPropertyArgument("ApplicationProcessId", Process.GetCurrentProcess().Id.ToString()));
			sb.Append(BuildPropertyArgument("CurrentReleaseVersion", applicationDetails.ReleaseVersion));

			return sb.ToString();
		}

		/// <summary>
		/// Takes the name from the lambda's member expression and the value by compiling and
		/// invoking it: () =&gt; versionDetails.PackageSizeBytes holding 1048576 gives
		/// --PackageSizeBytes="1048576" plus a trailing space.
		/// </summary>
		private static string BuildPropertyArgument<T>(Expression<Func<T>> propertyExpression)
		{
			var propertyName = GetPropertyName(propertyExpression);
			var propertyValue = propertyExpression.Compile().Invoke();

			return BuildPropertyArgument(propertyName, propertyValue);
		}

		/// <summary>
		/// Every non-empty result ends with a space, so BuildArgumentsString can concatenate the
		/// pieces directly.
		/// </summary>
		private static string BuildPropertyArgument<T>(string argumentName, T argumentValue)
		{
			// Handle boolean flags differently: only include the flag if true
			if (argumentValue is bool)
			{
				if (!bool.Parse(argumentValue.ToString()))
				{
					return "";
				}
				return $"--{argumentName} ";
			}
			return $"--{argumentName}=\"{EscapeQuotedArgumentValue($"{argumentValue}")}\" ";
		}

		/// <summary>
		/// Follows the Windows command-line quoting rule: a run of backslashes is copied as is
		/// unless a quote follows, in which case it is doubled and one more escapes the quote. For
		/// example a\"b becomes a\\\"b.
		/// </summary>
		private static string EscapeQuotedArgumentValue(string value)
		{
			var sb = new StringBuilder();
			var backslashes = 0;

			foreach (var c in value)
			{
				if (c == '\\')
				{
					backslashes++;
					continue;
				}

				if (c == '"')
				{
					sb.Append('\\', backslashes * 2 + 1);
				}
				else
				{
					sb.Append('\\', backslashes);
				}

				sb.Append(c);
				backslashes = 0;
			}

			// Backslashes before the closing quote must be doubled so the quote is not escaped.
			sb.Append('\\', backslashes * 2);
			return sb.ToString();
		}

		/// <summary>
		/// Throws ArgumentException when the lambda body is not a member access, or when it reads a
		/// field rather than a property.
		/// </summary>
		private static string GetPropertyName<T>(Expression<Func<T>> propertyExpression)
		{
			if (propertyExpression == null)
			{
				throw new ArgumentNullException(nameof(propertyExpression));
			}

			var body = propertyExpression.Body as MemberExpression;

			if (body == null)
			{
				throw new ArgumentException("Invalid argument", nameof(propertyExpression));
			}

			var property = body.Member as PropertyInfo;

			if (property == null)
			{
				throw new ArgumentException("Argument is not a property", nameof(propertyExpression));
			}

			return property.Name;
		}
	}
}
