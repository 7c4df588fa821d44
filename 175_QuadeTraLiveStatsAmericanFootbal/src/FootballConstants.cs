/*
 * Holds the prefix that CreateAggregator gives to each FileNameDecorator.
 */
namespace QuadeTra.LiveStats.AmericanFootball.Compatibility
{
	public static class FootballConstants
	{
		public const string DefaultFileNamePrefix = "fbgame";
	}
}
