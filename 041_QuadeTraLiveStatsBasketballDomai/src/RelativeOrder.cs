/*
 * Before or after, with Before as 0 and so the default value.
 */
namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

public enum RelativeOrder
{
    Before,
    After
}
