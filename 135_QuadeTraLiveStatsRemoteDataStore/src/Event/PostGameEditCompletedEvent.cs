/*
 * Event that carries only the application key and fixture id inherited from RequestBase.
 */
using QuadeTra.LiveStats.RemoteDataStore.DataContracts.Request;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Event
{
    public class PostGameEditCompletedEvent : RequestBase
    {
    }
}
