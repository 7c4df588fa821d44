/*
 * Flags a play whose end game clock is higher than the previous play's end clock within the same
 * period. UpdatePlayFlags finds the play in metadata.Plays and compares it with its neighbours on
 * both sides. It sets or clears the flag on the last PlayGameAction of the current play and of the
 * following play, and yields each action whose TryUpdateFlag call returns true. Because it is an
 * iterator, nothing runs until the result is enumerated.
 */
namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Flagging
{
    using System.Collections.Generic;
    using System.Linq;

    using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
    using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
    using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
    using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Properties;

    public class GameClockPlayFlagger : IPlayFlagger
    {
        public IEnumerable<GameAction> UpdatePlayFlags(
            System.Guid playId,
            FlaggerMetadata metadata)
        {
            // A play id that is not in Plays makes FirstOrDefault return null, and IndexOf then
            // gives -1.
            var indexOf = System.Array.IndexOf(metadata.Plays, metadata.Plays.FirstOrDefault(x => x.Id == playId));
            if (indexOf == -1)
            {
                yield break;
            }

            var previousPlay = indexOf > 0 ? metadata.Plays[indexOf - 1] : null;
            var currentPlay = metadata.Plays[indexOf];
            var nextPlay = indexOf < metadata.Plays.Length - 1 ? metadata.Plays[indexOf + 1] : null;

            var currentPlayLastAction = metadata.Actions.OfType<PlayGameAction>()
                .LastOrDefault(x => x.PlayId == currentPlay.Id);
            var nextPlayLastAction = metadata.Actions.OfType<PlayGameAction>()
                .LastOrDefault(x => x.PlayId == nextPlay?.Id);

            // A lifted comparison with a null side is false, so the first play, or the first play
            // of a new period, is never flagged. For example, a previous play ending at 300000 ms
            // and a current one ending at 320000 ms in the same period sets the flag.
            var currentPlayHasInvalidGameClock = IsPeriodEqual(previousPlay?.Period, currentPlay.Period)
                                              && previousPlay?.EndGameClockMs < currentPlay.EndGameClockMs;
            if (currentPlayLastAction?.TryUpdateFlag(Resources.Flag_PreviousPlayGameClockIsGreater, currentPlayHasInvalidGameClock) == true)
            {
                yield return currentPlayLastAction;
            }

            // The next play is checked against this one because a changed clock here can set or
            // clear the next play's flag.
            var nextPlayHasInvalidGameClock = IsPeriodEqual(currentPlay.Period, nextPlay?.Period)
                                           && currentPlay.EndGameClockMs < nextPlay?.EndGameClockMs;
            if (nextPlayLastAction?.TryUpdateFlag(Resources.Flag_PreviousPlayGameClockIsGreater, nextPlayHasInvalidGameClock) ?? false)
            {
                yield return nextPlayLastAction;
            }
        }

        private static bool IsPeriodEqual(Period a, Period b)
        {
            return a?.Type == b?.Type && a?.Number == b?.Number;
        }
    }
}
