/*
 * Game action that holds a settable list of signature containers for sign-off.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;

public interface ISignoffGameAction : IGameAction
{
    List<SignatureContainer> Signatures { get; set; }
}
