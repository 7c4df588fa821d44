/*
 * Returns a new TCPClient on every CreateClient call and never reuses one.
 */
namespace CalreRix.Infrastructure
{
    public class TCPClientFactory : IClientFactory
    {
        public IClient CreateClient()
        {
            return new TCPClient();
        }
    }
}
