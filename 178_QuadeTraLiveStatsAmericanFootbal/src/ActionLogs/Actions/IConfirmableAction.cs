/*
 * Actions start unconfirmed; Confirm sets Confirmed, and implementers here never reset it.
 */
namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions
{
    public interface IConfirmableAction
    {
        bool Confirmed { get; }

        void Confirm();
    }
}
