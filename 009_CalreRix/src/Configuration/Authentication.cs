/*
 * Holds a user and token pair. The constructor sets both, and the public setters allow changing
 * them later.
 */
using System.ComponentModel;

namespace CalreRix.Configuration
{
    public class Authentication : IAuthentication
    {
        public string User { get; set; }

        public string UserToken { get; set; }

        [Description("Use your email and userToken that can be found on our Website.")]
        public Authentication(string user, string userToken)
        {
            User = user;
            UserToken = userToken;
        }
    }
}
