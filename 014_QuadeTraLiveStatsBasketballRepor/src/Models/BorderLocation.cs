/*
 * Flag set of box sides to draw borders on, combined bitwise.
 */
namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models;

[Flags]
public enum BorderLocation
{
    None = 0,
    Top = 1 << 0,
    Right = 1 << 1,
    Bottom = 1 << 2,
    Left = 1 << 3
}
