/*
 * A contract for a batch of events of one type, tied to a fixture.
 */
namespace QuadeTra.LiveStats.DataContracts.Events
{

    public interface IEventEnvelope<TEvent> : IDto, IObjectWithFixtureId
    {
        TEvent[] Events { get; set; }
    }
}
