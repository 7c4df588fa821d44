/*
 * Builds an output file name from a prefix and, depending on the mode, a game number, external id
 * or match id, followed by the extension for the output format. The identifying values are
 * settable properties, so they must be set before a mode that needs them is used; a missing value
 * throws InvalidOperationException.
 */
using System;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Output;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Publishing;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.Publishing {
  public class FileNameDecorator : IFileNameDecorator {
    public string FileNamePrefix { get; }
    public int? GameNumber { get; set; }
    
    public int? MatchId { get; set; }
    
    public string ExternalId { get; set; }

    public FileNameDecorator(string defaultPrefix) {
      this.FileNamePrefix = defaultPrefix;
    }

    public string GetFileName(FileNameMode fileNameMode, OutputFormat outputFormat) {
      switch (fileNameMode) {
        case FileNameMode.Default:
          // For example, prefix "game" with the XML format gives "game.xml".
          return this.FileNamePrefix + GetFileExtension(outputFormat);

        case FileNameMode.UseGameNumber:
          if (!this.GameNumber.HasValue)
            throw new InvalidOperationException("Game Number not available!");
          // This mode ignores the prefix, so 12 with the serial format gives "12.sb".
          return string.Format("{0}{1}", this.GameNumber.Value, GetFileExtension(outputFormat));

        case FileNameMode.UseExternalId:
          if (string.IsNullOrWhiteSpace(this.ExternalId))
            throw new InvalidOperationException("ALTAVAN Game ID not available!");
          // Prefix "game" and id "A1" with XML give "game_A1.xml".
          return this.FileNamePrefix + "_" + this.ExternalId + GetFileExtension(outputFormat);

        case FileNameMode.UseMatchId:
          if (!this.MatchId.HasValue)
            throw new InvalidOperationException("Match ID not available!");
          // A match id of 7 with the serial format gives "game_7.sb".
          return string.Format("{0}_{1}{2}", this.FileNamePrefix, this.MatchId, GetFileExtension(outputFormat));

        case FileNameMode.Custom:
          // Custom names are not built here, so this mode is rejected just like an unknown one.
          throw new ArgumentOutOfRangeException(nameof(fileNameMode), fileNameMode, "Cannot decorate custom file name.");
        default:
          throw new ArgumentOutOfRangeException(nameof(fileNameMode), fileNameMode, null);
      }
    }

    /// <summary>
    /// Only the XML and serial formats have an extension; any other format throws.
    /// </summary>
    private string GetFileExtension(OutputFormat outputFormat) {
      switch (outputFormat) {
        case OutputFormat.Xml:
          return ".xml";
        case OutputFormat.Serial:
          return ".sb";
        default:
          throw new ArgumentOutOfRangeException(nameof(outputFormat), outputFormat, null);
      }
    }
  }
}
