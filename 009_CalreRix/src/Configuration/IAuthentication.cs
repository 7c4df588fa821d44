/*
 * Credentials contract: a user and a token, both read-write.
 */
namespace CalreRix.Configuration
{
    public interface IAuthentication
    {
        string User { get; set; }
        string UserToken { get; set; }
    }
}
