/*
 * Holds one play for XML output, where XmlSerializer writes each public read/write property as an
 * attribute or a child element of the play element. Some state lives in properties marked
 * XmlIgnore and reaches the XML only through the three computed attributes context, newcontext and
 * playid, so callers must set those backing properties before serializing. Attributes with a
 * DefaultValue are left out when they hold that value, and null statistics objects or arrays
 * produce no elements. Arrays are written as repeated sibling elements with no wrapper element.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models.Plays.Statistics;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models.Plays
{
    public class PlayElement : PlayByPlayBaseElement
    {
        /// <summary>
        /// Written as its own hasball attribute; the context attribute uses
        /// HomeVisitorTeamInPossession instead, so the two values can differ.
        /// </summary>
        [XmlAttribute(AttributeName = "hasball")]
        public string TeamCodeInPossession { get; set; }
        [XmlAttribute(AttributeName = "down")]
        public int DownNumber { get; set; }
        [XmlAttribute(AttributeName = "togo")]
        public int YardsToGo { get; set; }
        [XmlAttribute(AttributeName = "spot")]
        public string LineOfScrimmage { get; set; }
        [XmlIgnore]
        public string HomeVisitorLineOfScrimmage { get; set; }
        [XmlIgnore]
        public string HomeVisitorTeamInPossession { get; set; }
        /// <summary>
        /// Built on read from four possession properties joined by commas; for example H, down 3, 7
        /// to go and spot V25 give "H,3,7,V25". Null strings become empty, so an unset play gives
        /// ",0,0,". The empty setter is there because XmlSerializer only writes properties with a
        /// public setter, and any value read back from XML is discarded.
        /// </summary>
        [XmlAttribute(AttributeName = "context")]
        public string Context
        {
            get => $"{HomeVisitorTeamInPossession},{DownNumber},{YardsToGo},{HomeVisitorLineOfScrimmage}";
            set { }
        }
        /// <summary>
        /// Uses the same pattern as Context, built from the three XmlIgnore sequence numbers; drive
        /// 4, play 2 in that drive and play 57 overall give "4,2,57".
        /// </summary>
        [XmlAttribute(AttributeName = "playid")]
        public string PlayId
        {
            get => $"{DriveSequenceNo},{PlayInDriveSequenceNo},{PlaySequenceNo}";
            set { }
        }
        [XmlAttribute(AttributeName = "type"), DefaultValue(PlayType.None)]
        public PlayType PlayType { get; set; }
        [XmlAttribute(AttributeName = "first"), DefaultValue(FirstDownType.None)]
        public FirstDownType FirstDown { get; set; }
        /// <summary>
        /// This attribute and the others with a DefaultValue, down to OutOfBounds, are omitted when
        /// they equal that default, so a play with Score No and empty or null score strings has no
        /// score, vscore or hscore attribute.
        /// </summary>
        [XmlAttribute(AttributeName = "score"), DefaultValue(YesNo.No)]
        public YesNo Score { get; set; }
        [XmlAttribute(AttributeName = "vscore"), DefaultValue("")]
        public string VisitorScore { get; set; }
        [XmlAttribute(AttributeName = "hscore"), DefaultValue("")]
        public string HomeScore { get; set; }
        [XmlAttribute(AttributeName = "turnover"), DefaultValue(TurnoverType.None)]
        public TurnoverType Turnover { get; set; }
        [XmlAttribute(AttributeName = "clock"), DefaultValue("")]
        public string Clock { get; set; }
        [XmlAttribute(AttributeName = "ob"), DefaultValue(YesNo.No)]
        public YesNo OutOfBounds { get; set; }
        [XmlAttribute(AttributeName = "tokens")]
        public string Tokens { get; set; }
        [XmlAttribute(AttributeName = "text")]
        public string PlayByPlayMessage { get; set; }
        /// <summary>
        /// Uses the same pattern as Context but reads the Next properties, so it gives the
        /// situation after the play.
        /// </summary>
        [XmlAttribute(AttributeName = "newcontext")]
        public string NewContext
        {
            get => $"{NextHomeVisitorTeamInPossession},{NextDownNumber},{NextYardsToGo},{NextLineOfScrimmage}";
            set { }
        }
        [XmlElement("p_pa")]
        public PassStatistics Pass { get; set; }
        [XmlElement("p_ru")]
        public RushStatistics[] Rushes { get; set; }
        [XmlElement("p_pu")]
        public PuntStatistics[] Punts { get; set; }
        [XmlElement("p_ko")]
        public KickoffStatistics Kickoff { get; set; }
        [XmlElement("p_pat")]
        public PointAfterTouchdownStatistics[] Pats { get; set; }
        [XmlElement("p_fg")]
        public FieldGoalStatistics FieldGoalAttempt { get; set; }
        [XmlElement("p_kr")]
        public ReturnStatistics[] KickReturns { get; set; }
        [XmlElement("p_pr")]
        public ReturnStatistics[] PuntReturns { get; set; }
        [XmlElement("p_fr")]
        public ReturnStatistics[] FumbleReturns { get; set; }
        [XmlElement("p_ir")]
        public InterceptionReturnStatistics[] InterceptionReturns { get; set; }
        [XmlElement("p_tk")]
        public TackleStatistics[] TacklesSacks { get; set; }
        [XmlElement("p_pn")]
        public PenaltyStatistics[] Penalties { get; set; }
        /// <summary>
        /// Typed as the base class, so a pass breakup or a hurry carries only the player name plus
        /// whatever TeamModelBase adds.
        /// </summary>
        [XmlElement("p_bu")]
        public PlayerStatisticsBase PassBreakup { get; set; }
        [XmlElement("p_qbh")]
        public PlayerStatisticsBase[] QuarterbackHurries { get; set; }
        [XmlElement("p_fumb")]
        public FumbleStatistics[] Fumbles { get; set; }
        [XmlElement("p_cont")]
        public LateralStatistics Lateral { get; set; }
        [XmlElement("p_to")]
        public TimeoutStatistics Timeout { get; set; }
        /// <summary>
        /// These Next and sequence properties are never written directly; they are only inputs to
        /// NewContext and PlayId.
        /// </summary>
        [XmlIgnore]
        public int NextDownNumber { get; set; }
        [XmlIgnore]
        public int NextYardsToGo { get; set; }
        [XmlIgnore]
        public string NextLineOfScrimmage { get; set; }
        [XmlIgnore]
        public string NextHomeVisitorTeamInPossession { get; set; }
        [XmlIgnore]
        public int DriveSequenceNo { get; set; }
        [XmlIgnore]
        public int PlayInDriveSequenceNo { get; set; }
        [XmlIgnore]
        public int PlaySequenceNo { get; set; }
    }
}
