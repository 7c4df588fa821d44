namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;

/// <summary>
/// An action that sets up the court before play (the coin toss and the starting lineups).
/// </summary>
public interface IInitialCourtStateAction : IGameAction
{
}
