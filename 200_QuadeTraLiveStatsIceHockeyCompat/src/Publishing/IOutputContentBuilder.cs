/*
 * A builder turns a fixture key into output bytes, and the provider returns the builder for a
 * requested OutputFormat.
 */
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Output;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing
{
    public interface IOutputContentBuilder
    {
        byte[] BuildOutputContent(string fixtureKey);
    }

    public interface IOutputContentBuilderProvider
    {
        IOutputContentBuilder GetOutputContentBuilder(OutputFormat outputFormat);
    }
}
