/*
 * Exposes a settable home-or-visitor marker for objects tied to one team.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball
{
    using Publishing.DataContracts;

    public interface IIdentifiableByHomeVisitor
    {
        HomeVisitor TeamIndicator { get; set; }
    }
}
