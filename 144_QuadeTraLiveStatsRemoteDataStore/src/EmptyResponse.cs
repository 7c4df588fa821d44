/*
 * Declares a public class with no members, state or behaviour.
 */
namespace QuadeTra.LiveStats.RemoteDataStore.Client
{
    public class EmptyResponse
    { }
}
