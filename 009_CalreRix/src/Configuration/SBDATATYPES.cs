/*
 * Two enums whose members carry short string codes in Description attributes.
 * GenericExtensions.GetDescription reads these codes back, and they differ from the members'
 * numeric values.
 */
namespace CalreRix.Configuration
{
    /// <summary>
    /// There are no explicit numbers, so the members number by position, Json 0 to Raw 3.
    /// Reordering them changes the numbers but not the codes.
    /// </summary>
    public enum CommandType
    {
        [System.ComponentModel.Description("JB")]
        Json,
        [System.ComponentModel.Description("ST")]
        SBData,
        [System.ComponentModel.Description("XB")]
        XML,
        [System.ComponentModel.Description("DC")]
        Raw
    }

    /// <summary>
    /// The numbers run 0 to 15 by position and do not equal the codes. For example, Hockey is 3 but
    /// its code is "05", so get the code with GetDescription, not with an integer cast.
    /// </summary>
    public enum SportType
    {
        [System.ComponentModel.Description("01")]
        Baseball,
        [System.ComponentModel.Description("02")]
        Football,
        [System.ComponentModel.Description("03")]
        Basketball,
        [System.ComponentModel.Description("05")]
        Hockey,
        [System.ComponentModel.Description("06")]
        Volleyball,
        [System.ComponentModel.Description("07")]
        Lacrosse,
        [System.ComponentModel.Description("08")]
        Soccer,
        [System.ComponentModel.Description("12")]
        Wrestling,
        [System.ComponentModel.Description("13")]
        Swimming,
        [System.ComponentModel.Description("16")]
        Tennis,
        [System.ComponentModel.Description("20")]
        DragRacing,
        [System.ComponentModel.Description("21")]
        Rodeo,
        [System.ComponentModel.Description("24")]
        WaterPolo,
        [System.ComponentModel.Description("26")]
        SingleTimer,
        /// <summary>
        /// Swimming2 has its own code, "27", separate from the "13" of Swimming.
        /// </summary>
        [System.ComponentModel.Description("27")]
        Swimming2,
        /// <summary>
        /// C# accepts the trailing comma; it adds no member.
        /// </summary>
        [System.ComponentModel.Description("28")]
        Generic,
    }
}
