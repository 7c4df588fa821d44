/*
 * Raw HTTP outcome: a success flag, and body text only when the request succeeded.
 */
namespace QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels.GeneralRestModels
{
    public class LicensingHttpRequestResult
    {
        public bool IsSuccessful { get; set; }

        public string Data { get; set; }
    }
}
