/*
 * Represents a player entering or leaving the court, with the direction taken from the model's
 * IsOut flag and shown as the substitution out or in label.
 */
using QuadeTra.LiveStats.Basketball.PlayByPlay.Properties;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Substitution;

namespace QuadeTra.LiveStats.Basketball.PlayByPlay.Model.GameActions;

public sealed class Substitution : GameAction
{
    public Substitution(SubstitutionModel model)
        : base(model)
    {
        IsOut = model.IsOut;
    }

    public override string GetDisplayString(DataContracts.GameTypeDto gameType = DataContracts.GameTypeDto.Basketball)
    {
        return IsOut ? Resources.SubstitutionOut : Resources.SubstitutionIn;
    }

    public bool IsOut { get; }
}
