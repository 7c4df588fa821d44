/*
 * Holds the member names as string constants sorted alphabetically. Each value is the constant's
 * own name with its first letter lower-cased, as NationalityCodeIoc to "nationalityCodeIoc" and
 * Dob to "dob". Because they are const, the values are copied into each assembly that uses them
 * when it compiles, so changing one means rebuilding those assemblies too.
 */
namespace QuadeTra.LiveStats.Basketball.Hubs.GameSetup;

/// <summary>
/// Wire names of the game setup view model members (camelCase, as the hub clients read them).
/// </summary>
public static class JsonKeys
{
    /// <summary>
    /// AwayShirtNumber, HomeShirtNumber and ShirtNumber are three separate keys, and a lookup by
    /// one does not find a value written under another.
    /// </summary>
    public const string AwayShirtNumber = "awayShirtNumber";
    public const string BenchLocation = "benchLocation";
    public const string Classification = "classification";
    public const string CompetitionLosses = "competitionLosses";
    public const string CompetitionWins = "competitionWins";
    public const string ConferenceLosses = "conferenceLosses";
    public const string ConferenceWins = "conferenceWins";
    public const string Country = "country";
    public const string Dob = "dob";
    public const string GameSetup = "gameSetup";
    public const string Gender = "gender";
    public const string Height = "height";
    public const string HomeShirtNumber = "homeShirtNumber";
    /// <summary>
    /// This "id" text is the same one that ComparisonResultModel gives its Id data member in its
    /// own DataMember attribute.
    /// </summary>
    public const string Id = "id";
    public const string InternationalName = "internationalName";
    public const string InternationalSurname = "internationalSurname";
    public const string IsActive = "isActive";
    public const string IsAddedManually = "isAddedManually";
    public const string IsCaptain = "isCaptain";
    public const string IsStarter = "isStarter";
    public const string License = "license";
    public const string LiveStatsId = "liveStatsId";
    public const string LongCode = "longCode";
    public const string Name = "name";
    public const string NamePronunciation = "namePronunciation";
    public const string Nationality = "nationality";
    public const string NationalityCode = "nationalityCode";
    public const string NationalityCodeIoc = "nationalityCodeIoc";
    public const string NumberOfCopies = "numberOfCopies";
    public const string PlayingNumber = "playingNumber";
    public const string Position = "position";
    public const string PrimaryColor = "primaryColor";
    public const string PrinterName = "printerName";
    /// <summary>
    /// QuadeTraId, StatsEngineId and LiveStatsId share their names with the three IdViewModel ids
    /// that GameSetupViewModelComparer tries, in that order, when pairing people.
    /// StatsEngineExternalId shares its name with the match id that GameImagesLicenseHandler also
    /// compares with the fixture id.
    /// </summary>
    public const string QuadeTraId = "quadeTraId";
    public const string ScoreboardName = "scoreboardName";
    public const string SecondaryColor = "secondaryColor";
    public const string ShirtNumber = "shirtNumber";
    public const string ShirtSet = "shirtSet";
    public const string ShootingDirection = "shootingDirection";
    public const string ShortCode = "shortCode";
    public const string ShortName = "shortName";
    public const string SportClass = "sportClass";
    public const string StatsEngineExternalId = "statsEngineExternalId";
    public const string StatsEngineId = "statsEngineId";
    public const string Surname = "surname";
    public const string TeamAdvantage = "teamAdvantage";
    public const string TvName = "tvName";
    public const string Type = "type";
    public const string Website = "website";
    public const string Year = "year";
}
