using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.DataContracts
{
    [DataContract]
    public enum LanguageDto
    {
        [EnumMember]
        English,
        [EnumMember]
        EnglishAmerican,
        [EnumMember]
        Spanish,
        [EnumMember]
        SpanishLatinAmerican,
        [EnumMember]
        Portuguese,
        [EnumMember]
        PortugueseBrazil,
        [EnumMember]
        French,
        [EnumMember]
        Chinese,
        [EnumMember]
        Italian,
        [EnumMember]
        German,
        [EnumMember]
        Polish,
        [EnumMember]
        Lithuanian,
        [EnumMember]
        Hungarian,
        [EnumMember]
        Russian,
        [EnumMember]
        Hebrew,
        [EnumMember]
        Ukraine,
        [EnumMember]
        Japanese,
        [EnumMember]
        ChineseTraditional,
        [EnumMember]
        Thai
    }
}
