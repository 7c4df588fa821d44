/*
 * Writes one game file with each of three writer/reader serializer pairs, reads it back and checks
 * that the foul event and the fixture id survive. It then checks that each reader's default
 * serializer refuses JSON whose "$type" names StringBuilder, and that two of the DtoSerializers
 * refuse it on their own Deserialize path.
 */
using System.Text;
using Newtonsoft.Json;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.DataTransfer;
using QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling;
using Xunit;
using Altavan = QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVAN;
using Altavel = QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVEL;
using Desktop = QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure;

namespace WinDesktop.Tests;

public class GameFileSerializerTests
{
    /// <summary>Each product's game file serializers (115, 167, 071): a file one writes reads back, content naming another type is refused.</summary>
    [Fact]
    public void Game_files_read_back_and_content_naming_another_type_is_refused()
    {
        var file = new GameFile
        {
            FixtureId = "f1", Header = new GameFileHeader { Version = GameFileVersion.V1, ApplicationName = "LiveStats" },
            Events = [new FoulRegisteredEventDto { GameActionId = 13, TeamId = TeamIdDto.Team2, FoulType = ActionSubtypeDto.Unsportsmanlike }]
        };
        // The payload holds only a "$type" naming StringBuilder's assembly-qualified name; each
        // serializer is expected to refuse it with a JsonSerializationException rather than create
        // that type.
        var foreign = $"{{\"$type\":\"{typeof(StringBuilder).AssemblyQualifiedName}\"}}";
        (IDtoSerializer Writer, IGameFileSerializerFactory Reader)[] products =
        [
            (new Desktop.DtoSerializer(), new Desktop.GameFileSerializerFactory()),
            (new Altavel.DtoSerializer(), new Altavel.GameFileSerializerFactory()),
            (new Altavan.DtoSerializer(), new Altavan.GameFileSerializerFactory()),
        ];

        foreach (var (writer, reader) in products)
        {
            // Bytes from a pair's writer go through GameFileWriter and come back through that same
            // pair's GameFileReader.
            var read = new GameFileReader(reader).ReadFromBytes(new GameFileWriter(writer).WriteToBytes(file));

            // Assert.Single fails unless exactly one event comes back, and IsType needs the exact
            // concrete type, so the event type must survive the round trip.
            var foul = Assert.IsType<FoulRegisteredEventDto>(Assert.Single(read.Events));
            Assert.Equal((13, ActionSubtypeDto.Unsportsmanlike, "f1"), (foul.GameActionId, foul.FoulType, read.FixtureId));
            Assert.Throws<JsonSerializationException>(() => reader.CreateDefaultSerializer().Deserialize<object>(new JsonTextReader(new StringReader(foreign))));
        }

        // The Desktop and Altavel DtoSerializers are also checked through Deserialize directly,
        // outside the reader factory's default serializer.
        Assert.Throws<JsonSerializationException>(() => new Desktop.DtoSerializer().Deserialize<object>(foreign));
        Assert.Throws<JsonSerializationException>(() => new Altavel.DtoSerializer().Deserialize<object>(foreign));
    }
}
