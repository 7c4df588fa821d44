/*
 * Tests how FileNameDecorator builds a file name from a mode and an output format, and that each
 * mode which needs a value throws InvalidOperationException when that value is unset.
 */
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.Publishing;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Output;
using Xunit;

namespace InVenueFeed.Tests;

public class FileNameDecoratorTests
{
    [Theory]
    [InlineData(FileNameMode.Default, OutputFormat.Xml, "game.xml")]
    [InlineData(FileNameMode.UseGameNumber, OutputFormat.Serial, "12.sb")]
    [InlineData(FileNameMode.UseExternalId, OutputFormat.Xml, "game_A1.xml")]
    [InlineData(FileNameMode.UseMatchId, OutputFormat.Xml, "game_77.xml")]
    public void FileName_FollowsModeAndFormat(FileNameMode mode, OutputFormat format, string expected)
    {
        // Base name "game" gives "game.xml" in Default mode; UseGameNumber with Serial gives
        // "12.sb" in place of the base name; external id "A1" and match id 77 follow the base name
        // after an underscore.
        var decorator = new FileNameDecorator("game") { GameNumber = 12, ExternalId = "A1", MatchId = 77 };

        Assert.Equal(expected, decorator.GetFileName(mode, format));
    }

    [Theory]
    [InlineData(FileNameMode.UseGameNumber)]
    [InlineData(FileNameMode.UseExternalId)]
    [InlineData(FileNameMode.UseMatchId)]
    public void FileName_ThrowsWhenTheModesValueIsMissing(FileNameMode mode)
    {
        // The decorator is built with no GameNumber, ExternalId or MatchId.
        Assert.Throws<InvalidOperationException>(() => new FileNameDecorator("game").GetFileName(mode, OutputFormat.Xml));
    }
}
