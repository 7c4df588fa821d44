/*
 * Contract for actions that can return a GameActionContainerViewModel when WrapInContainer is
 * called.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels
{
    public interface IContainerMasterAction
    {
        GameActionContainerViewModel WrapInContainer();
    }
}
