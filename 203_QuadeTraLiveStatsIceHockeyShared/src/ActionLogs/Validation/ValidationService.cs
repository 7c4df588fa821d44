/*
 * Runs each validator in list order over the whole action array and merges the actions they
 * changed, keeping one entry per Id. ValidatorBase stores the full array before handing a subclass
 * only the actions of its type, so subclasses can look up related actions of any type.
 */
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Extensions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Validation
{
    internal class ValidationService
    {
        private readonly List<IValidator> validators = new List<IValidator>
        {
            new SequentialGameClockValidator(),
            new PenaltyValidator(),
            new FaceOffValidator(),
            new FoulServeEndValidator()
        };

        public IFlaggableGameAction[] Validate(IFlaggableGameAction[] gameActions)
        {
            var flags = new List<IFlaggableGameAction>();

            foreach (var validator in validators)
                flags.AddRange(validator.Validate(gameActions));

            return IEnumerableExtensions.DistinctBy(flags, x => x.Id).ToArray();
        }
    }

    internal abstract class ValidatorBase<T> : IValidator where T : IFlaggableGameAction
    {
        protected IFlaggableGameAction[] FlaggableGameActions { get; private set; }
        protected abstract IEnumerable<IFlaggableGameAction> Validate(IEnumerable<T> gameActions);

        public IEnumerable<IFlaggableGameAction> Validate(IFlaggableGameAction[] gameActions)
        {
            // This is set before the typed call because subclasses read it while validating; each
            // validator instance keeps its own reference to the array.
            FlaggableGameActions = gameActions;
            return Validate(gameActions.OfType<T>());
        }
    }
}
