/*
 * Round-trips an infrastructure command envelope through DataContractSerializer and checks that
 * the command comes back as a take-master command with its fixture id.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.InfrastructureCommands;
using Xunit;

namespace Domain.Tests;

public class InfrastructureCommandTests
{
    [Fact]
    public void Envelope_carrying_a_take_master_command_goes_through_the_data_contract_serializer()
    {
        var serializer = new DataContractSerializer(typeof(InfrastructureCommandEnvelopeDto));
        using var stream = new MemoryStream();

        serializer.WriteObject(stream, new InfrastructureCommandEnvelopeDto { Command = new TakeMasterCommandDto { FixtureId = "F1" } });
        // The stream is rewound before reading, since the write left it at its end.
        stream.Position = 0;

        var read = (InfrastructureCommandEnvelopeDto)serializer.ReadObject(stream)!;
        Assert.Equal("F1", Assert.IsType<TakeMasterCommandDto>(read.Command).FixtureId);
    }
}
