/*
 * A comments event is round-tripped through EventDataMapper's append request and back.
 * RemoteDataStoreSerializer is then given a payload that names a framework type in $type, and must
 * throw JsonSerializationException.
 */
using System.Text;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.RemoteStorage.Clients;
using QuadeTra.LiveStats.RemoteStorage.Utils;
using Newtonsoft.Json;
using Xunit;

namespace GameServer.Tests;

public class RemoteDataStoreSerializerTests
{
    [Fact]
    public void Remote_payloads_read_back_the_programs_own_types_and_refuse_any_other_named_type()
    {
        var mapper = new EventDataMapper();
        var request = mapper.GetAppendEventRequest("F1",
            [new CommentsUpdatedEventDto { FixtureId = "F1", SequenceNo = 1, Comments = ["a"] }], "lock");

        var read = Assert.IsType<CommentsUpdatedEventDto>(Assert.Single(mapper.MapEventDto(request.Events!)));
        Assert.Equal(["a"], read.Comments);

        // The payload holds only a $type naming StringBuilder's assembly-qualified name.
        var foreign = $"{{\"$type\":\"{typeof(StringBuilder).AssemblyQualifiedName}\"}}";
        Assert.Throws<JsonSerializationException>(() => RemoteDataStoreSerializer.Deserialize<object>(foreign));
    }
}
