/*
 * Error details returned by the data warehouse: a required enum error code and an optional
 * description, which ToString renders as text.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.DataWarehouse.RestClients.DataContracts
{
    [DataContract]
    public sealed class FailureData
    {
        [DataMember(Name = "error", IsRequired = true)]
        public RequestErrorType Error { get; set; }

        [DataMember(Name = "description")]
        public string Description { get; set; }

        public override string ToString()
        {
            var result = Error.ToString();
            // A blank description leaves only the enum member name; otherwise " - " and the
            // description are appended.
            if (!string.IsNullOrWhiteSpace(Description))
            {
                result += $" - {Description}";
            }

            return result;
        }
    }
}
