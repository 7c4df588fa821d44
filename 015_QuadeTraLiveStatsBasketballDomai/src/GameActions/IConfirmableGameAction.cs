/*
 * A game action that reports whether it is confirmed and can be confirmed through Confirm.
 */
namespace QuadeTra.LiveStats.Basketball.Domain.GameActions;

public interface IConfirmableGameAction
{
    bool IsConfirmed { get; }

    void Confirm();
}
