using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts
{
    /// <summary>
    /// Match official roles sent with the officials message; upper-case wire values.
    /// </summary>
    [DataContract]
    public enum OfficialType
    {
        [EnumMember(Value = "REFEREE")] Referee,
        [EnumMember(Value = "ASSISTANT_REFEREE")] AssistantReferee,
        [EnumMember(Value = "FOURTH_OFFICIAL")] FourthOfficial,
        [EnumMember(Value = "COMMISSIONER")] Commissioner,
        [EnumMember(Value = "ALTERNATE_OFFICIAL")] AlternateOfficial
    }
}
