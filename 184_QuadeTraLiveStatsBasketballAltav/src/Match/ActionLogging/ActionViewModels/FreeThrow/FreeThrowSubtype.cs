/*
 * Position of a free throw within its set, named ThrowNOfM and numbered 0 to 5;
 * default(FreeThrowSubtype) is Throw1Of1, as there is no None member.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.FreeThrow
{
    [DataContract]
    public enum FreeThrowSubtype
    {
        [EnumMember]
        Throw1Of1, 

        [EnumMember]
        Throw1Of2, 
        
        [EnumMember]
        Throw1Of3, 
        
        [EnumMember]
        Throw2Of2, 
        
        [EnumMember]
        Throw2Of3, 
        
        [EnumMember]
        Throw3Of3
    }
}
