/*
 * Stores a fixture's print and report settings as one SQLite row keyed by fixture id, keeping the
 * settings object as JSON text and rebuilding it on read.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Sqlite.Data;

using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing;
using QuadeTra.LiveStats.Utils;
using Newtonsoft.Json;
using SQLite;

internal class FixturePrintSettings
{
	public FixturePrintSettings(string fixtureId, FixturePrintAndReportSettings settings)
	{
		FixtureId = fixtureId;
		SettingsJson = JsonConvert.SerializeObject(settings);
	}

	/// <summary>
	/// Parameterless constructor lets the SQLite library create instances when loading rows.
	/// </summary>
	public FixturePrintSettings()
	{
	}

	[PrimaryKey]
	public string FixtureId { get; set; }

	public string SettingsJson { get; set; }

	public FixturePrintAndReportSettings ToDto()
	{
		try
		{
			return JsonConvert.DeserializeObject<FixturePrintAndReportSettings>(SettingsJson);
		}
		catch
		{
			return new FixturePrintAndReportSettings();
		}
	}
}
