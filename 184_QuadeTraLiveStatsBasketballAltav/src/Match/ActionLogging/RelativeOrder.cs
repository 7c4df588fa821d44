/*
 * Before/after ordering whose data-contract wire values are the lowercase strings set in
 * EnumMember Value.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging
{
    [DataContract]
    public enum RelativeOrder
    {
        [EnumMember(Value = "before")]
        Before,

        [EnumMember(Value = "after")]
        After
    }
}
