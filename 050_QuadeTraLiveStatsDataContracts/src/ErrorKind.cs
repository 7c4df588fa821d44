/*
 * Classifies command failures; Undefined comes first, so it is the default value, 0.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.DataContracts
{
    [DataContract]
    public enum ErrorKind
    {
        [DataMember]
        Undefined,
        
        [DataMember]
        Validation,

        [DataMember]
        Unclassified,
    }
}
