/*
 * Basketball publishing contract that returns the content builder of that namespace for a given
 * output format.
 */
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Domain.OutputConnections;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Basketball.Publishing
{
    public interface IOutputContentBuilderProvider
    {
        IOutputContentBuilder GetOutputContentBuilder(OutputFormat outputFormat);
    }
}
