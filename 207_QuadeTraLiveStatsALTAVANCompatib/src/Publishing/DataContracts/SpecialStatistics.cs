/*
 * An empty type, so each special entry serializes as a bare special element.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts
{
    using System.Xml.Serialization;

    public class SpecialStatistics
    {
    }
}
