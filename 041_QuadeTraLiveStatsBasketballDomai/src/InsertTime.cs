/*
 * Plain holder pairing a Period and a ClockTime for insertions, without data-contract attributes.
 */
namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

public sealed class InsertTime
{
    public Period Period { get; set; }

    public ClockTime ClockTime { get; set; }
}
