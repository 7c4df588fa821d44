/*
 * Settings for the EULA flow: where the remote hash and page are downloaded from, whether
 * agreement is enforced, and whether remote updates are checked at all.
 */
namespace QuadeTra.LiveStats.Eula.Models
{
    public class EulaConfig
    {
        public string RemoteEulaHashUrl { get; set; }
        public string RemoteEulaUrl { get; set; }
        public bool IsEulaSigningEnabled { get; set; }
        public bool IsRemoteEulaEnabled { get; set; }

        public EulaConfig(string remoteEulaHashUrl, string remoteEulaUrl, bool isEulaSigningEnabled, bool isRemoteEulaEnabled)
        {
            RemoteEulaHashUrl = remoteEulaHashUrl;
            RemoteEulaUrl = remoteEulaUrl;
            IsEulaSigningEnabled = isEulaSigningEnabled;
            IsRemoteEulaEnabled = isRemoteEulaEnabled;
        }
    }
}
