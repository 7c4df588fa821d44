/*
 * Fetches named strings, with an overload that takes a specific culture.
 */
using System.Globalization;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services
{
    public interface IResourceManager<TResourceName>
	{
		string Get(string name);
		string Get(string name,CultureInfo culture);
	}
}
