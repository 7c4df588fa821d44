/*
 * SQLite row holding whether a fixture's TV feed is on and which port it uses, keyed by fixture
 * id.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Sqlite.Data;

using SQLite;

public class FixtureTvFeedSettings
{
	public FixtureTvFeedSettings(string fixtureId, bool isOn, int portNumber)
	{
		FixtureId = fixtureId;
		IsOn = isOn;
		PortNumber = portNumber;
	}

	/// <summary>
	/// Used when the SQLite library loads rows.
	/// </summary>
	public FixtureTvFeedSettings()
	{
	}

	[PrimaryKey]
	public string FixtureId { get; set; }

	public bool IsOn { get; set; }

	public int PortNumber { get; set; }
}
