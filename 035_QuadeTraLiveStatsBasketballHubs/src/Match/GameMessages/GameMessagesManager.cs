/*
 * Tracks which status message a match currently shows, and raises a change event only when that
 * message really changes. It starts as starting-on-time. Each Set method compares the requested
 * state with CurrentMessage and returns early if they match. Otherwise it replaces the message
 * with a fresh view model and notifies matchEvents. If matchEvents is null, the message still
 * changes but nobody is told.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.GameMessages
{
    internal class GameMessagesManager
    {
        public GameMessageViewModel CurrentMessage { get; private set; }

        public GameMessagesManager ()
        {
            CurrentMessage = new MatchStartingOnTimeMessageViewModel();
        }

        public void SetMatchInProgress (IMatchValueEvents matchEvents)
        {
            if (CurrentMessage.MessageType == GameMessageType.InProgress)
                return;

            CurrentMessage = new MatchInProgressMessageViewModel();
            matchEvents?.RiseMatchMessageChanged(CurrentMessage);
        }

        public void SetMatchOnTime (IMatchValueEvents matchEvents)
        {
            if (CurrentMessage.MessageType == GameMessageType.StartingOnTime)
                return;

            CurrentMessage = new MatchStartingOnTimeMessageViewModel();
            matchEvents?.RiseMatchMessageChanged(CurrentMessage);
        }

        public void SetMatchInterruped (MatchInterruptionReasonDto reason, IMatchValueEvents matchEvents)
        {
            // An interruption with a different reason counts as a change, so switching reasons
            // replaces the message and raises the event again.
            if (CurrentMessage is MatchInterruptedGameMessageViewModel message && message.InterruptionReason == reason)
                return;

            CurrentMessage = new MatchInterruptedGameMessageViewModel()
            {
                InterruptionReason = reason
            };

            matchEvents?.RiseMatchMessageChanged(CurrentMessage);
        }

        public void SetMatchDelayed(MatchStartDelayReasonDto reason, System.TimeSpan delay, IMatchValueEvents matchEvents)
        {
            // Delays are compared in whole milliseconds after truncation, so 1500.4 ms and 1500.9
            // ms both become 1500 and raise no second event.
            if (CurrentMessage is MatchDelayedGameMessageViewModel message && message.DelayReason == reason && message.DelayInMilliseconds == (int)delay.TotalMilliseconds)
                return;

            CurrentMessage = new MatchDelayedGameMessageViewModel()
            {
                DelayReason = reason,
                DelayInMilliseconds = (int)delay.TotalMilliseconds
            };

            matchEvents?.RiseMatchMessageChanged(CurrentMessage);
        }
    }
}
