using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions
{
    /// <summary>
    /// Defines a master action (the action logged by the operator).
    /// </summary>
    internal interface IContainerMasterAction
    {
        /// <summary>
        /// Wraps the operator-logged action in its own container.
        /// </summary>
        ActionContainer WrapInContainer();
    }
}
