/*
 * Changes a result's outcome in place; each setter writes both fields together.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Infrastructure.Commanding;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs
{
    [DataContract]
    public class ResultViewModel : ResultViewModelBase
    {
        public void SetError(string errorMessage)
        {
            WasSuccessful = false;
            ExceptionMessage = errorMessage;
        }

        public void SetSuccess()
        {
            WasSuccessful = true;
            // Clearing the message keeps an error from an earlier SetError from surviving a later
            // success.
            ExceptionMessage = null;
        }
    }
}
