/*
 * Shirt sets. Unknown is 0 and the default, followed by Home at 1 and Away at 2.
 */
namespace QuadeTra.LiveStats.Basketball.Domain;

internal enum ShirtSet
{
    Unknown,
    Home,
    Away
}
