/*
 * Gender, with Unspecified as 0, so an unset value reads as Unspecified.
 */
namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

public enum Gender
{
    Unspecified,
    Male,
    Female
}
