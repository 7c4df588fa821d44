namespace QuadeTra.LiveStats.Basketball.DataContracts.Printing
{
  /// <summary>
  /// Read-only side of the print settings, separate from the manager that changes them.
  /// </summary>
  public interface IPrintSettingsProvider
  {
    /// <summary>
    /// Resolves the default fixture print settings for a given report/package.
    /// </summary>
    PrintSettings GetDefaultPrintSettings(string fixtureId);

    /// <summary>
    /// Returns the default print settings.
    /// </summary>
    /// <returns>The default settings.</returns>
    FixturePrintAndReportSettings GetDefaultPrintSettings();

    /// <summary>
    /// Returns the print settings for any specified <paramref name="fixtureId"/>.
    /// </summary>
    FixturePrintAndReportSettings GetPrintSettings(string fixtureId);
  }
}
