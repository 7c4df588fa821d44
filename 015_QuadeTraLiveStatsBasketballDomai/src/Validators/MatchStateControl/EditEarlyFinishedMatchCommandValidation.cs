/*
 * Allows editing an early-finished match only through the shared GameStateFinishedValidation; no
 * command-specific check is registered.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.MatchStateControl;
using QuadeTra.LiveStats.Basketball.Domain.Validators.State;

namespace QuadeTra.LiveStats.Basketball.Domain.Validators.MatchStateControl;

internal sealed class EditEarlyFinishedMatchCommandValidation : CommandValidation<EditEarlyFinishedMatchCommand> {
    public EditEarlyFinishedMatchCommandValidation() {
        AddValidation(new GameStateFinishedValidation());
    }
}
