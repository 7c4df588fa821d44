using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels.GeneralRestModels
{
    /// <summary>
    /// The envelope the licensing service answers with: Status is "success" when Data holds the
    /// result, otherwise Error says why.
    /// </summary>
    [DataContract]
    internal class Response<TData>
    {
        [DataMember(Name = "status")]
        public string Status { get; set; }

        [DataMember(Name = "error")]
        public string Error { get; set; }

        [DataMember(Name = "data")]
        public TData Data { get; set; }
    }
}
