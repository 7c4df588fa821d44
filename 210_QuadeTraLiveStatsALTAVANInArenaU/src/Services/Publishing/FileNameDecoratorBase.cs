/*
 * Builds the output file name for a game from a fixed prefix, whichever identifier the mode asks
 * for and an extension chosen by the output format. Subclasses supply the prefix. Callers set the
 * identifiers before calling GetFileName, which throws InvalidOperationException when the
 * identifier for the chosen mode is missing.
 */
namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Services.Publishing
{
    using System;
    using Domain.OutputConnections;

    public abstract class FileNameDecoratorBase : IFileNameDecorator
    {
        protected FileNameDecoratorBase(string defaultPrefix)
        {
            this.FileNamePrefix = defaultPrefix;
        }

        public string FileNamePrefix { get; }
        public int? GameNumber { get; set; }
        public int? MatchId { get; set; }
        public string ExternalId { get; set; }

        /// <summary>
        /// With the prefix "game": Default with Xml gives "game.xml", UseGameNumber 12 gives
        /// "12.xml" with no prefix, UseExternalId "X1" with Serial gives "game_X1.sb", and
        /// UseMatchId 7 gives "game_7.xml".
        /// </summary>
        public string GetFileName(FileNameMode fileNameMode, OutputFormat outputFormat)
        {
            switch (fileNameMode)
            {
                case FileNameMode.Default:
                    return this.FileNamePrefix + this.GetFileExtension(outputFormat);
                case FileNameMode.UseGameNumber:
                    if (!this.GameNumber.HasValue)
                    {
                        throw new InvalidOperationException("Game Number not available!");
                    }
                    return $"{this.GameNumber.Value}{this.GetFileExtension(outputFormat)}";
                case FileNameMode.UseExternalId:
                    if (string.IsNullOrWhiteSpace(this.ExternalId))
                    {
                        throw new InvalidOperationException("ALTAVAN Game ID not available!");
                    }
                    return this.FileNamePrefix + "_" + this.ExternalId + this.GetFileExtension(outputFormat);
                case FileNameMode.UseMatchId:
                    if (!this.MatchId.HasValue)
                    {
                        throw new InvalidOperationException("Match ID not available!");
                    }
                    return $"{this.FileNamePrefix}_{this.MatchId}{this.GetFileExtension(outputFormat)}";
                case FileNameMode.Custom:
                    // Custom names are never built here; for that mode PublishingService takes the
                    // connection's CustomFileName directly.
                    throw new ArgumentOutOfRangeException(nameof(fileNameMode), fileNameMode, "Cannot decorate custom file name.");
                default:
                    throw new ArgumentOutOfRangeException(nameof(fileNameMode), fileNameMode, null);
            }
        }

        private string GetFileExtension(OutputFormat outputFormat)
        {
            switch (outputFormat)
            {
                case OutputFormat.Xml:
                    return ".xml";
                case OutputFormat.Serial:
                    return ".sb";
                // Each format maps to exactly one extension, and any other value throws.
                default:
                    throw new ArgumentOutOfRangeException(nameof(outputFormat), outputFormat, null);
            }
        }
    }
}
