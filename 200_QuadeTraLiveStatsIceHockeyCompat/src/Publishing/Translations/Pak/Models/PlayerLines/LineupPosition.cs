using System.Linq;
using QuadeTra.LiveStats.IceHockey.Compatibility.Extensions;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak.Models.PlayerLines;

/// <summary>
/// One position row of the lines block: a jersey number per line, each three characters like the
/// starters block (two characters and a zero byte, or a blank when the line has no player there).
/// </summary>
public class LineupPosition(string[] jerseyNumbers)
{
    public string[] JerseyNumbers { get; } = jerseyNumbers
        .Select(x => x is null
            ? string.Empty.GetSubstringFilledIfShorterOrNull(3)
            : x.GetSubstringFilledIfShorterOrNull(2).AppendZeroByteCharacter())
        .ToArray();
}
