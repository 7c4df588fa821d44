/*
 * Hands back the content builder for a given OutputFormat, so callers pick a format without
 * knowing which builder serves it.
 */
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Output;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing
{
    public interface IOutputContentBuilderProvider
    {
        IOutputContentBuilder GetOutputContentBuilder(OutputFormat outputFormat);
    }
}
