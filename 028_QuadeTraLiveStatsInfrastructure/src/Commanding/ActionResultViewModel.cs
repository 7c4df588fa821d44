/*
 * Builds the result object a hub call returns, marked successful or failed and tagged with a
 * fixture id. The private constructor limits creation to the two factory methods.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Infrastructure.Commanding
{
    using System;

    [DataContract]
    [Obsolete("Should not be used. Hub methods should throw exception on failure.")]
    public class ActionResultViewModel : ResultViewModelBase
    {
        private ActionResultViewModel()
        {
        }

        public static ActionResultViewModel Success(string fixtureId)
        {
            // ExceptionMessage stays null on success, so only WasSuccessful tells the outcomes
            // apart.
            return new ActionResultViewModel { FixtureId = fixtureId, WasSuccessful = true };
        }

        public static ActionResultViewModel Failed(string fixtureId, string errorMessage)
        {
            return new ActionResultViewModel() { FixtureId = fixtureId, WasSuccessful = false, ExceptionMessage = errorMessage };
        }
    }
}
