/*
 * Anything whose on-hold flag can be both read and set.
 */
namespace QuadeTra.LiveStats.Basketball.Domain;

public interface IHoldable
{
    bool IsOnHold { get; set; }
}
