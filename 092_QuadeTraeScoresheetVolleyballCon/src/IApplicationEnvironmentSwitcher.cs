/*
 * Contract for moving the running application to another environment type.
 */
namespace QuadeTra.eScoresheet.Volleyball.Configuration
{
    using System.Threading.Tasks;

    using QuadeTra.LiveStats.Configuration.Environments;

    public interface IApplicationEnvironmentSwitcher
    {
        Task SwitchEnvironmentAsync(EnvironmentType environmentType);
    }
}
