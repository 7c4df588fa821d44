/*
 * Holds a fixed prefix and optional, settable game identifiers that GetFileName can draw on for a
 * given naming mode and output format.
 */
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Output;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Publishing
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
