/*
 * Carries a licensing outcome as a data contract; both members are marked required and serialize
 * under fixed camel-case names.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Licensing.DataContracts
{
    [DataContract]
    public class LicensingResult
    {
        [DataMember(Name = "wasSuccessful", IsRequired = true)]
        public bool WasSuccessful { get; set; }

        [DataMember(Name = "exceptionMessage", IsRequired = true)]
        public string ExceptionMessage { get; set; }

        /// <summary>
        /// The message defaults to null, so a success needs one argument.
        /// </summary>
        public LicensingResult(bool wasSuccessful, string exceptionMessage = null)
        {
            WasSuccessful = wasSuccessful;
            ExceptionMessage = exceptionMessage;
        }
    }
}
