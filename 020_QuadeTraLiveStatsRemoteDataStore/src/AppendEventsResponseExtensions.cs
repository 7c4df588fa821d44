using QuadeTra.LiveStats.RemoteDataStore.DataContracts.Responses;

namespace QuadeTra.LiveStats.RemoteDataStore.Client.Legacy
{
    /// <summary>
    /// Class that contains extension methods for the AppendEventsResponse class.
    /// </summary>
    public static class AppendEventsResponseExtensions
    {
        /// <summary>
        /// Determines whether the specified response represents an error response.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <returns>True - if an error response; otherwise - false.</returns>
        public static bool IsError(this AppendEventsResponse response)
        {
            // These two flags come from the service's sequence-error reply; AppendEvents stops
            // sending further batches as soon as either is set.
            return response.GapInSequence || response.WrongStartSequence;
        }
    }
}
