/*
 * Creates IClient instances, so the concrete client type can be swapped.
 */
namespace CalreRix.Infrastructure
{
    public interface IClientFactory
    {
        IClient CreateClient();
    }
}
