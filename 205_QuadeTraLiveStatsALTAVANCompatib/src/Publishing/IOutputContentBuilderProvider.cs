/*
 * Declares a lookup that returns the IOutputContentBuilder to use for a given OutputFormat value.
 */
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Output;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing
{
    public interface IOutputContentBuilderProvider
    {
        IOutputContentBuilder GetOutputContentBuilder(OutputFormat outputFormat);
    }
}
