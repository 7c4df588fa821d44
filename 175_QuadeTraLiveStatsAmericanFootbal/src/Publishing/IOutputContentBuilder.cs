/*
 * Contracts that turn a fixture key into output bytes, with a provider picking the builder by
 * OutputFormat.
 */
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Output;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing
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
