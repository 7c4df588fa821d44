/*
 * Resolves the content builder for a requested output format; callers then build byte content with
 * it.
 */
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Output;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Soccer.Publishing
{
    public interface IOutputContentBuilderProvider
    {
        IOutputContentBuilder GetOutputContentBuilder(OutputFormat outputFormat);
    }
}
