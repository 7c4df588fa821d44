/*
 * Kinds of card shown; Yellow, being first, is the default value.
 */
namespace QuadeTra.LiveStats.Football.Domain.Events.Cards
{
	public enum CardType
	{
		Yellow,
		Red,
		SecondYellow,
		SinBin
	}
}
