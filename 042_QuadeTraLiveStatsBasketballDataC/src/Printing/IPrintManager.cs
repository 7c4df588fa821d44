using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Printing
{
  /// <summary>
  /// Inherits the settings lookups, so any print manager can also provide default and per-fixture
  /// settings.
  /// </summary>
  public interface IPrintManager : IPrintSettingsProvider
  {
    /// <summary>
    /// Shared by every fixture rather than kept per fixture.
    /// </summary>
    bool Landscape { get; set; }

    /// <summary>
    /// Gets the current print language.
    /// </summary>
    /// <returns>The language id.</returns>
    LanguageDto? GetFixturePrintLanguage(string fixtureId);

    /// <summary>
    /// Prints a PDF document.
    /// </summary>
    /// <param name="pdfBytes">The PDF document bytes.</param>
    void PrintPdf(string fixtureId, byte[] pdfBytes);

    /// <summary>
    /// Prints a PDF document.
    /// </summary>
    /// <param name="pdfBytes">The PDF document bytes.</param>
    /// <param name="numberOfCopies">The number of copies.</param>
    void PrintPdf(byte[] pdfBytes, string printerName, int numberOfCopies, bool twoSided);
    
    /// <summary>
    /// Prints a PDF document directly to the current printer, skipping print dialogs and print preview windows.
    /// </summary>
    /// <param name="pdfBytes">The PDF document bytes.</param>
    void QuickPrintPdf(string fixtureId, byte[] pdfBytes);

    /// <summary>
    /// Updates the print settings.
    /// </summary>
    /// <param name="settings">The new settings.</param>
    void ApplySettings(string fixtureId, FixturePrintAndReportSettings settings, bool updateOnlineImages = false);

    /// <summary>
    /// Sets team-specific header image.
    /// </summary>
    /// <param name="header">The header image.</param>
    void ApplyHeader(string fixtureId, ImageInfo header);

    /// <summary>
    /// Sets team-specific footer image.
    /// </summary>
    /// <param name="footer">The footer image.</param>
    void ApplyFooter(string fixtureId, ImageInfo footer);

    /// <summary>
    /// Removes all specified Live-Stats settings for the fixture.
    /// </summary>
    void RemoveFixtureSettings(string fixtureId);
  }
}
