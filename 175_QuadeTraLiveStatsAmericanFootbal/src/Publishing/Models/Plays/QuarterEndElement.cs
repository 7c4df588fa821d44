/*
 * Adds no members and exists only as the type that QuarterElement writes as endqtr.
 */
namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models.Plays
{
    public class QuarterEndElement : PlayByPlayBaseElement
    {
    }
}
