/*
 * Lets a record be read and reassigned by its HomeVisitor indicator. Unlike the other identifier
 * interfaces, this member is settable.
 */
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball
{
    public interface IIdentifiableByHomeVisitor
    {
        HomeVisitor TeamIndicator { get; set; }
    }
}
