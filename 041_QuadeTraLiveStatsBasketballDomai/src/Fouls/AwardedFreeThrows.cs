/*
 * Free throw awards: None is 0, One to Three are 1 to 3, and OneAndOne is 4.
 */
namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Fouls;

public enum AwardedFreeThrows
{
    None = 0,
    One = 1,
    Two,
    Three,
    OneAndOne
}
