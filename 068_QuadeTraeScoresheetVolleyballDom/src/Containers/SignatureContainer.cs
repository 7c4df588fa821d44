/*
 * Holds one signature of a given type as a data URL string, plus a flag marking it as ignored.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Signature;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers
{
    [DataContract]
    public class SignatureContainer
    {
        [DataMember(Name = "type")]
        public SignatureType Type { get; set; }

        [DataMember(Name = "dataUrl")]
        public string DataUrl { get; set; }

        [DataMember(Name = "isIgnored")]
        public bool IsIgnored { get; set; }

        public SignatureContainer()
        {
        }

        public SignatureContainer(SignatureType type)
        {
            this.Type = type;
        }

        /// <summary>
        /// Returns a new instance with the same Type, DataUrl and IsIgnored values. Later
        /// assignments to the copy's properties leave this instance unchanged.
        /// </summary>
        public SignatureContainer Copy()
        {
            return new SignatureContainer(this.Type)
            {
                DataUrl = this.DataUrl,
                IsIgnored = this.IsIgnored,
            };
        }
    }
}
