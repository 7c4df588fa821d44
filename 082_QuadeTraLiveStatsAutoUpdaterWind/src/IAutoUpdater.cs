/*
 * Contract for running a single asynchronous update check and update.
 */
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.AutoUpdater.Windows.Client
{
    public interface IAutoUpdater
    {
        Task CheckAndUpdate();
    }
}
