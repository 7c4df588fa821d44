/*
 * Holds the one current game message and replaces it when the match status changes. A change
 * notification is raised only when the new message differs from the current one. Each setter first
 * compares against CurrentMessage: in-progress and on-time by message type alone, interrupted by
 * reason, and delayed by reason and whole-millisecond delay. A null events sink still updates the
 * message but notifies nobody.
 */
#region Using Directives

#endregion

using System;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.GameMessages
{
    internal class GameMessagesManager
    {
        public GameMessageViewModel CurrentMessage { get; private set; }

        public GameMessagesManager()
        {
            // A new manager starts with the starting-on-time message, so calling SetMatchOnTime on
            // a fresh instance raises nothing.
            CurrentMessage = new MatchStartingOnTimeMessageViewModel();
        }

        public void SetMatchInProgress(IMatchValueEvents matchEvents)
        {
            if (CurrentMessage.MessageType == GameMessageType.InProgress)
            {
                return;
            }

            CurrentMessage = new MatchInProgressMessageViewModel();
            matchEvents?.RiseMatchMessageChanged(CurrentMessage);
        }

        public void SetMatchOnTime(IMatchValueEvents matchEvents)
        {
            if (CurrentMessage.MessageType == GameMessageType.StartingOnTime)
            {
                return;
            }

            CurrentMessage = new MatchStartingOnTimeMessageViewModel();
            matchEvents?.RiseMatchMessageChanged(CurrentMessage);
        }

        public void SetMatchInterruped(MatchInterruptionReasonDto reason, IMatchValueEvents matchEvents)
        {
            if (CurrentMessage is MatchInterruptedGameMessageViewModel message && message.InterruptionReason == reason)
            {
                return;
            }

            CurrentMessage = new MatchInterruptedGameMessageViewModel { InterruptionReason = reason };
            matchEvents?.RiseMatchMessageChanged(CurrentMessage);
        }

        public void SetMatchDelayed(MatchStartDelayReasonDto reason, TimeSpan delay, IMatchValueEvents matchEvents)
        {
            // The delay is truncated to whole milliseconds before the comparison, so 1500.7 ms and
            // 1500.2 ms both become 1500 and raise no second notification.
            if (CurrentMessage is MatchDelayedGameMessageViewModel message && message.DelayReason == reason && message.DelayInMilliseconds == (int)delay.TotalMilliseconds)
            {
                return;
            }

            CurrentMessage = new MatchDelayedGameMessageViewModel { DelayReason = reason, DelayInMilliseconds = (int)delay.TotalMilliseconds };
            matchEvents?.RiseMatchMessageChanged(CurrentMessage);
        }
    }
}
