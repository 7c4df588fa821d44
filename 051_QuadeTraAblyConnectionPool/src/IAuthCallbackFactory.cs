using System.Threading.Tasks;
using IO.Ably;

namespace QuadeTra.Ably.ConnectionPool
{
    /// <summary>
    /// The method <see cref="GetCallback(string)"/> is called right before publishing when using ConnectionPerChannelPublisher. It will return an <see cref="IAuthCallback"/> must be supplied to an Ably subscription to a channel for that client.
    /// </summary>
    public interface IAuthCallbackFactory
    {
        /// <summary>
        /// Called once per channel name, right before publishing on it.
        /// </summary>
        IAuthCallback GetCallback(string channelName);
    }

    public interface IAuthCallback
    {
        Task<TokenDetails> GetTokenAsync(TokenParams tokenParams);
    }
}
