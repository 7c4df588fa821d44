/*
 * Contract for getting an input connection from a provider.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.InputConnections
{
    public interface IInputConnectionProvider
    {
        InputConnection GetConnection();
    }
}
