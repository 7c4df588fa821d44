/*
 * Reports whether an append-events response signals a sequencing failure.
 */
using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Responses;

namespace QuadeTra.LiveStats.RemoteDataStore.Client.Extensions
{
    public static class AppendEventsResponseExtensions
    {
        public static bool IsError(this AppendEventsResponse response)
        {
            // Either flag set means error; with both false the append counts as success.
            return response.GapInSequence || response.WrongStartSequence;
        }
    }
}
