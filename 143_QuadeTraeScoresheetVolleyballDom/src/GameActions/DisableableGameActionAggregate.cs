/*
 * Gives a game action a disabled state that is changed only through events. Disable and Enable
 * publish an event only when the state would actually change. The registered handlers then set the
 * flag, and record the causing action's id on disable or clear it on enable. Subclasses that
 * override a handler need to keep these writes.
 */
using System;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Common;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions
{
    public abstract class DisableableGameActionAggregate : GameActionAggregate
    {
        public bool IsDisabled { get; protected set; }
        public Guid? DisabledByActionId { get; protected set; }

        public DisableableGameActionAggregate(string fixtureId, Guid id) : base(fixtureId, id)
        {
            EventDispatcher.Register<ActionDisabledEvent>(this, HandleEvent);
            EventDispatcher.Register<ActionEnabledEvent>(this, HandleEvent);
        }

        public void Disable(Guid causedByActionId)
        {
            // A repeat Disable is ignored, so the id of the action that first disabled it stays
            // recorded.
            if (IsDisabled)
                return;

            PublishEvent(new ActionDisabledEvent(causedByActionId));
        }

        public void Enable()
        {
            if (!IsDisabled)
                return;

            PublishEvent(new ActionEnabledEvent());
        }

        protected virtual void HandleEvent(ActionDisabledEvent @event)
        {
            IsDisabled = true;
            DisabledByActionId = @event.CausedByActionId;
        }

        protected virtual void HandleEvent(ActionEnabledEvent @event)
        {
            IsDisabled = false;
            DisabledByActionId = null;
        }
    }
}
