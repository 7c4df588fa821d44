/*
 * Builds output file names from a mode and a format, using a prefix and the optional game number,
 * match id and external id set on it beforehand.
 */
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Domain.OutputConnections;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Services.Publishing
{
    public interface IFileNameDecorator
    {
        string FileNamePrefix { get; }
        int? GameNumber { get; set; }
        int? MatchId { get; set; }
        string ExternalId { get; set; }

        string GetFileName(FileNameMode fileNameMode, OutputFormat outputFormat);
    }
}
