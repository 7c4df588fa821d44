/*
 * Declares the enumerations of the soccer publishing model and, through XmlEnum, the exact text
 * XmlSerializer uses for each member. Element and attribute values in the XML therefore carry
 * short codes such as SHOT, H or Y rather than the C# member names.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model
{
    #region ActionType
    /// <summary>
    /// Member order fixes the integer values, so GoalieDeclaration is 0 and is the value of an
    /// unset ActionType field; only the code text appears in XML.
    /// </summary>
    public enum ActionType
    {
        [XmlEnum("GOALIE")]
        GoalieDeclaration,

        [XmlEnum("SHOT")]
        Shot,

        [XmlEnum("HDR")]
        HeaderShot,

        [XmlEnum("FOUL")]
        Foul,

        [XmlEnum("PENSHOT")]
        Penalty,

        [XmlEnum("SHOOTOUT")]
        PenaltyShootout,

        [XmlEnum("CORNER")]
        Corner,

        [XmlEnum("GOAL")]
        Goal,

        [XmlEnum("SUB")]
        Substitution,

        [XmlEnum("YC")]
        YellowCard,

        [XmlEnum("GOALMSG")]
        GoalMessage,

        [XmlEnum("RC")]
        RedCard,

        [XmlEnum("PRD")]
        PeriodStart,

        [XmlEnum("END-PRD")]
        PeriodEnd,

        [XmlEnum("FOR")]
        PeriodStartersDeclaration,

        [XmlEnum("OFFSIDE")]
        Offside,
    }
    #endregion

    #region CardType
    public enum CardType
    {
        [XmlEnum("YELLOW")]
        Yellow,

        [XmlEnum("RED")]
        Red,

        /// <summary>
        /// Yellow and SecondYellow both serialize as YELLOW, so the XML text alone does not tell a
        /// second yellow apart from a first.
        /// </summary>
        [XmlEnum("YELLOW")]
        SecondYellow
    }
    #endregion

    #region HomeAway
    public enum HomeAway
    {
        [XmlEnum("H")]
        Home,

        /// <summary>
        /// Away is written as V, not A.
        /// </summary>
        [XmlEnum("V")]
        Away
    }
    #endregion

    #region PenaltyShootoutOutcome
    public enum PenaltyShootoutOutcome
    {
        /// <summary>
        /// Empty is 0, so a new outcome stays Empty until Made or Missed is assigned.
        /// </summary>
        [XmlEnum("EMPTY")]
        Empty,

        [XmlEnum("MADE")]
        Made,

        [XmlEnum("MISSED")]
        Missed
    }
    #endregion

    #region PlayingPosition
    public enum PlayingPosition
    {
        [XmlEnum("")]
        None,

        [XmlEnum("fwd")]
        Fwd,

        [XmlEnum("mid")]
        Mid,

        [XmlEnum("def")]
        Def,

        [XmlEnum("gk")]
        Gk
    }
    #endregion

    #region WeatherCondition
    public enum WeatherCondition
    {
        [XmlEnum("")]
        None,

        [XmlEnum("Normal")]
        Normal,

        [XmlEnum("Sun")]
        Sun,

        [XmlEnum("Clouds")]
        Clouds,

        [XmlEnum("Rain")]
        Rain,

        [XmlEnum("Snow")]
        Snow,

        [XmlEnum("Fog")]
        Fog,

        [XmlEnum("Roof")]
        Roof,

        [XmlEnum("Night")]
        Night,

        [XmlEnum("Wind")]
        Wind,

        [XmlEnum("PartlyCloudy")]
        PartlyCloudy
    }
    #endregion

    #region YesNo
    public enum YesNo
    {
        /// <summary>
        /// No is declared first and is therefore 0, making default(YesNo) equal to No.
        /// </summary>
        [XmlEnum("N")]
        No,

        [XmlEnum("Y")]
        Yes
    }
    #endregion
}
