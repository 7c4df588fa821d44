/*
 * Describes one team for the live stream: name and id are required, and the nickname, code,
 * exhibition flag and home/away flag are optional. The constructor sets TeamName to an empty
 * string so it is never null on a new instance.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream.DataContracts;

[DataContract]
public class Detail
{
    [DataMember(IsRequired = true, Name = "teamName")]
    public string TeamName { get; set; }

    [DataMember(IsRequired = true, Name = "teamId")]
    public int TeamId { get; set; }

    [DataMember(EmitDefaultValue = false, Name = "teamNickname")]
    public string? TeamNickname { get; set; }

    [DataMember(EmitDefaultValue = false, Name = "teamCode")]
    public string? TeamCode { get; set; }

    [DataMember(EmitDefaultValue = false, Name = "isExhibition")]
    [JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.IntegerAndBoolean)]
    public bool IsExhibition { get; set; }

    /// <summary>
    /// Null means the home/away status is unknown and is then omitted; false is not the default of
    /// bool?, so an away team is still written.
    /// </summary>
    [DataMember(Name = "isHomeCompetitor", EmitDefaultValue = false)]
    [JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.IntegerAndBoolean)]
    public bool? IsHomeCompetitor { get; set; }

    public Detail()
    {
        TeamName = "";
    }

    public Detail Clone()
    {
        // A shallow copy is enough here because every member is a string or a value type.
        return (Detail) MemberwiseClone();
    }
}
