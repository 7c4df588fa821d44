/*
 * Defines the ice hockey foul categories as a data-contract enum of 75 members. Each member
 * carries the same four attributes: EnumMember for serialization, a readable ReportString, a
 * lowercase LiveStreamMessageQualifier token and a short Abbreviation code. There is no logic
 * here, so any lookup between a foul and one of its text forms depends on these attribute strings
 * matching the member. The qualifier tokens and member names are each distinct across all members,
 * but abbreviation codes repeat, so only the first two can stand for a single foul.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Attributes;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums
{
    /// <summary>
    /// For DataContractSerializer, this Namespace becomes the XML namespace of the serialized
    /// contract, so changing it stops agreement with peers that expect 'IceHockey.Events'. The
    /// EnumMember attributes give no Value, so each member goes on the wire under its own member
    /// name, and renaming a member changes its serialized form even when its number stays the same.
    /// </summary>
    [DataContract(Namespace = "IceHockey.Events")]
    public enum FoulType
    {
        /// <summary>
        /// No member has an explicit number, so values count from 0 in declaration order: Boarding
        /// is 0, Charging 1, and BodyChecking, the 38th member, is 37. Inserting or reordering
        /// members shifts every later number, which matters to anything that stores or compares the
        /// integer, while appending after the last member keeps existing numbers. Any new member
        /// also needs EnumMember, because the data-contract serializer refuses to write an enum
        /// value that is not marked as a member.
        /// </summary>
        [EnumMember]
        [ReportString("Boarding")]
        [LiveStreamMessageQualifier("boarding")]
        [Abbreviation("BO")]
        Boarding,

        [EnumMember]
        [ReportString("Charging")]
        [LiveStreamMessageQualifier("charging")]
        [Abbreviation("CH")]
        Charging,

        [EnumMember]
        [ReportString("Clipping")]
        [LiveStreamMessageQualifier("clipping")]
        [Abbreviation("CL")]
        Clipping,

        /// <summary>
        /// Abbreviation CO is shared with IndirectContactToTheHead (60) and DirectContactToTheHead
        /// (61), so the code alone cannot tell these three apart; their qualifier tokens and member
        /// names stay distinct.
        /// </summary>
        [EnumMember]
        [ReportString("Contact to the head")]
        [LiveStreamMessageQualifier("contacttothehead")]
        [Abbreviation("CO")]
        ContactToTheHead,

        [EnumMember]
        [ReportString("Elbowing")]
        [LiveStreamMessageQualifier("elbowing")]
        [Abbreviation("EL")]
        Elbowing,

        /// <summary>
        /// The four forms diverge here: member FaceMasks, report text 'Face masking', token
        /// 'facemasks', code GF. None of them can be built from another by changing case or
        /// removing spaces, so each attribute must be written out by hand.
        /// </summary>
        [EnumMember]
        [ReportString("Face masking")]
        [LiveStreamMessageQualifier("facemasks")]
        [Abbreviation("GF")]
        FaceMasks,

        /// <summary>
        /// Abbreviation FI is shared with Fighting (73), so a lookup by code alone matches both
        /// this member (6) and Fighting.
        /// </summary>
        [EnumMember]
        [ReportString("Fighting or punching")]
        [LiveStreamMessageQualifier("fightingorpunching")]
        [Abbreviation("FI")]
        FightingOrPunching,

        [EnumMember]
        [ReportString("Head-butting")]
        [LiveStreamMessageQualifier("headbutting")]
        [Abbreviation("HB")]
        HeadButting,

        [EnumMember]
        [ReportString("Hitting from behind")]
        [LiveStreamMessageQualifier("hittingfrombehind")]
        [Abbreviation("HH")]
        HittingFromBehind,

        [EnumMember]
        [ReportString("Kicking")]
        [LiveStreamMessageQualifier("kicking")]
        [Abbreviation("KI")]
        Kicking,

        [EnumMember]
        [ReportString("Kneeing")]
        [LiveStreamMessageQualifier("kneeing")]
        [Abbreviation("KN")]
        Kneeing,

        [EnumMember]
        [ReportString("Roughing")]
        [LiveStreamMessageQualifier("roughing")]
        [Abbreviation("RO")]
        Roughing,

        [EnumMember]
        [ReportString("Slew footing")]
        [LiveStreamMessageQualifier("slewfooting")]
        [Abbreviation("SE")]
        SlewFooting,

        /// <summary>
        /// Abbreviation TH is shared with ThroatStrapLoose (57), so this member (13) and that one
        /// cannot be told apart by code alone.
        /// </summary>
        [EnumMember]
        [ReportString("Throwing equipment")]
        [LiveStreamMessageQualifier("throwingequipment")]
        [Abbreviation("TH")]
        ThrowingEquipment,

        [EnumMember]
        [ReportString("Holding")]
        [LiveStreamMessageQualifier("holding")]
        [Abbreviation("HL")]
        Holding,

        [EnumMember]
        [ReportString("Holding the stick")]
        [LiveStreamMessageQualifier("holdingthestick")]
        [Abbreviation("HS")]
        HoldingTheStick,

        [EnumMember]
        [ReportString("Hooking")]
        [LiveStreamMessageQualifier("hooking")]
        [Abbreviation("HO")]
        Hooking,

        [EnumMember]
        [ReportString("Interference")]
        [LiveStreamMessageQualifier("interference")]
        [Abbreviation("IN")]
        Interference,

        [EnumMember]
        [ReportString("Obstruction")]
        [LiveStreamMessageQualifier("obstruction")]
        [Abbreviation("OB")]
        Obstruction,

        [EnumMember]
        [ReportString("Tripping")]
        [LiveStreamMessageQualifier("tripping")]
        [Abbreviation("TR")]
        Tripping,

        [EnumMember]
        [ReportString("Butt ending")]
        [LiveStreamMessageQualifier("buttending")]
        [Abbreviation("BU")]
        ButtEnding,

        [EnumMember]
        [ReportString("Cross Checking")]
        [LiveStreamMessageQualifier("crosschecking")]
        [Abbreviation("CR")]
        CrossChecking,

        [EnumMember]
        [ReportString("High Sticking")]
        [LiveStreamMessageQualifier("highsticking")]
        [Abbreviation("HI")]
        HighSticking,

        [EnumMember]
        [ReportString("Slashing")]
        [LiveStreamMessageQualifier("slashing")]
        [Abbreviation("SL")]
        Slashing,

        [EnumMember]
        [ReportString("Spearing")]
        [LiveStreamMessageQualifier("spearing")]
        [Abbreviation("SP")]
        Spearing,

        [EnumMember]
        [ReportString("Delaying the game")]
        [LiveStreamMessageQualifier("delayingthegame")]
        [Abbreviation("DL")]
        DelayingTheGame,

        [EnumMember]
        [ReportString("Diving")]
        [LiveStreamMessageQualifier("diving")]
        [Abbreviation("DV")]
        Diving,

        /// <summary>
        /// Abbreviation FO is shared with FaceoffViolation (44), so this member (27) cannot be
        /// identified from its code alone.
        /// </summary>
        [EnumMember]
        [ReportString("Forfeit of game")]
        [LiveStreamMessageQualifier("forfeitofgame")]
        [Abbreviation("FO")]
        ForfeitOfGame,

        /// <summary>
        /// The member name says Goalkeeper, the report text says Goaltender, and the token follows
        /// the member name. GoalkeeperInterference just below has a token that follows the report
        /// text instead, so token wording does not follow one rule.
        /// </summary>
        [EnumMember]
        [ReportString("Goaltender handling the puck")]
        [LiveStreamMessageQualifier("goalkeeperhandlingthepuck")]
        [Abbreviation("GO")]
        GoalkeeperHandlingThePuck,
        
        /// <summary>
        /// Two members before GoalkeeperInterference, this member's value is 29; as elsewhere,
        /// putting a new member here would raise the number of every member after it by one.
        /// </summary>
        [EnumMember]
        [ReportString("Illegal substitution")]
        [LiveStreamMessageQualifier("illegalsubstitution")]
        [Abbreviation("IS")]
        IllegalSubstitution,

        [EnumMember]
        [ReportString("Goaltender Interference")]
        [LiveStreamMessageQualifier("goaltenderinterference")]
        [Abbreviation("GI")]
        GoalkeeperInterference,

        [EnumMember]
        [ReportString("Leaving the bench")]
        [LiveStreamMessageQualifier("leavingthebench")]
        [Abbreviation("LV")]
        LeavingTheBench,

        [EnumMember]
        [ReportString("Premature substitution")]
        [LiveStreamMessageQualifier("prematuresubstitution")]
        [Abbreviation("PS")]
        PrematureSubstitution,

        [EnumMember]
        [ReportString("Refusing to play the puck")]
        [LiveStreamMessageQualifier("refusingtoplaythepuck")]
        [Abbreviation("RP")]
        RefusingToPlayThePuck,

        [EnumMember]
        [ReportString("Refusing to start the play")]
        [LiveStreamMessageQualifier("refusingtostarttheplay")]
        [Abbreviation("RS")]
        RefusingToStartThePlay,

        [EnumMember]
        [ReportString("Too many players on ice")]
        [LiveStreamMessageQualifier("toomanyplayersonice")]
        [Abbreviation("TM")]
        TooManyPlayersOnIce,

        [EnumMember]
        [ReportString("Unsportsmanlike conduct")]
        [LiveStreamMessageQualifier("unsportsmanlikeconduct")]
        [Abbreviation("UC")]
        UnsportsmanlikeConduct,

        [EnumMember]
        [ReportString("Body checking")]
        [LiveStreamMessageQualifier("bodychecking")]
        [Abbreviation("BC")]
        BodyChecking,

        [EnumMember]
        [ReportString("Abuse of officials")]
        [LiveStreamMessageQualifier("abuseofofficials")]
        [Abbreviation("AB")]
        AbuseOfOfficials,

        [EnumMember]
        [ReportString("Adjusting equipment")]
        [LiveStreamMessageQualifier("adjustingequipment")]
        [Abbreviation("AD")]
        AdjustingEquipment,

        [EnumMember]
        [ReportString("Broken stick")]
        [LiveStreamMessageQualifier("brokenstick")]
        [Abbreviation("BR")]
        BrokenStick,

        [EnumMember]
        [ReportString("Carrying more than one stick")]
        [LiveStreamMessageQualifier("carryingmorethanonestick")]
        [Abbreviation("CA")]
        CarryingMoreThanOneStick,

        [EnumMember]
        [ReportString("Changing player eligibility list")]
        [LiveStreamMessageQualifier("changingplayereligibilitylist")]
        [Abbreviation("CP")]
        ChangingPlayerEligibilityList,

        [EnumMember]
        [ReportString("Excessive roughness")]
        [LiveStreamMessageQualifier("excessiveroughness")]
        [Abbreviation("EX")]
        ExcessiveRoughness,

        [EnumMember]
        [ReportString("Faceoff violation")]
        [LiveStreamMessageQualifier("faceoffviolation")]
        [Abbreviation("FO")]
        FaceoffViolation,

        [EnumMember]
        [ReportString("Failure to wear helmet")]
        [LiveStreamMessageQualifier("failuretowearhelmet")]
        [Abbreviation("PH")]
        FailureToWearHelmet,

        [EnumMember]
        [ReportString("Illegal equipment")]
        [LiveStreamMessageQualifier("illegalequipment")]
        [Abbreviation("IE")]
        IllegalEquipment,

        [EnumMember]
        [ReportString("Kick shot")]
        [LiveStreamMessageQualifier("kickshot")]
        [Abbreviation("KS")]
        KickShot,

        [EnumMember]
        [ReportString("Leaving bench during fight")]
        [LiveStreamMessageQualifier("leavingbenchduringfight")]
        [Abbreviation("LF")]
        LeavingBenchDuringFight,

        /// <summary>
        /// The member name says Altercation while the report text and token say alternation, so
        /// searching for one spelling does not find the other.
        /// </summary>
        [EnumMember]
        [ReportString("Leaving crease during alternation")]
        [LiveStreamMessageQualifier("leavingcreaseduringalternation")]
        [Abbreviation("LC")]
        LeavingCreaseDuringAltercation,

        [EnumMember]
        [ReportString("Leaving penalty bench too early")]
        [LiveStreamMessageQualifier("leavingpenaltybenchtooearly")]
        [Abbreviation("LP")]
        LeavingPenaltyBenchTooEarly,

        [EnumMember]
        [ReportString("Persisting in misconduct")]
        [LiveStreamMessageQualifier("persistinginmisconduct")]
        [Abbreviation("PE")]
        PersistingInMisconduct,

        /// <summary>
        /// Abbreviation RA is shared with RoughingAfterWhistle (71), so this member (52) cannot be
        /// identified from its code alone.
        /// </summary>
        [EnumMember]
        [ReportString("Racial or ethnic slurs")]
        [LiveStreamMessageQualifier("racialorethnicslurs")]
        [Abbreviation("RA")]
        RacialOrEthnicSlurs,

        [EnumMember]
        [ReportString("Remaining in area of fight")]
        [LiveStreamMessageQualifier("remaininginareaoffight")]
        [Abbreviation("RE")]
        RemainingInAreaOfFight,

        /// <summary>
        /// Abbreviation ST is shared with SprayingTheGoalkeeper (55), so this member (54) and that
        /// one cannot be told apart by code alone.
        /// </summary>
        [EnumMember]
        [ReportString("Spitting")]
        [LiveStreamMessageQualifier("spitting")]
        [Abbreviation("ST")]
        Spitting,

        /// <summary>
        /// This token is matched only as written; it is not derived from the member name, which is
        /// spelled differently.
        /// </summary>
        [EnumMember]
        [ReportString("Spraying the goaltender")]
        [LiveStreamMessageQualifier("sprayingthegoallkeeper")]
        [Abbreviation("ST")]
        SprayingTheGoalkeeper,

        [EnumMember]
        [ReportString("Taunting")]
        [LiveStreamMessageQualifier("taunting")]
        [Abbreviation("TA")]
        Taunting,

        [EnumMember]
        [ReportString("Throat strap loose")]
        [LiveStreamMessageQualifier("throatstraploose")]
        [Abbreviation("TH")]
        ThroatStrapLoose,

        [EnumMember]
        [ReportString("Throwing an object out on ice")]
        [LiveStreamMessageQualifier("throwinganobjectoutonice")]
        [Abbreviation("TO")]
        ThrowingAnObjectOutOnIce,

        [EnumMember]
        [ReportString("Embellishment")]
        [LiveStreamMessageQualifier("embellishment")]
        [Abbreviation("EB")]
        Embellishment,

        [EnumMember]
        [ReportString("Indirect contact to the head")]
        [LiveStreamMessageQualifier("indirectcontacttothehead")]
        [Abbreviation("CO")]
        IndirectContactToTheHead,

        [EnumMember]
        [ReportString("Direct contact to the head")]
        [LiveStreamMessageQualifier("directcontacttothehead")]
        [Abbreviation("CO")]
        DirectContactToTheHead,

        /// <summary>
        /// The token ends in 'goalie' rather than the 'goalkeeper' or 'goaltender' used in other
        /// tokens, so a text search for one wording misses this member.
        /// </summary>
        [EnumMember]
        [ReportString("Slashing the goaltender")]
        [LiveStreamMessageQualifier("slashingthegoalie")]
        [Abbreviation("SG")]
        SlashingTheGoalkeeper,

        [EnumMember]
        [ReportString("Displace the net")]
        [LiveStreamMessageQualifier("displacethenet")]
        [Abbreviation("DN")]
        DisplaceTheNet,

        [EnumMember]
        [ReportString("Shot after whistle")]
        [LiveStreamMessageQualifier("shotafterwhistle")]
        [Abbreviation("SW")]
        ShotAfterWhistle,

        [EnumMember]
        [ReportString("Hit after whistle")]
        [LiveStreamMessageQualifier("hitafterwhistle")]
        [Abbreviation("HW")]
        HitAfterWhistle,

        /// <summary>
        /// Abbreviation BE is shared with LineupRosterViolation (68), so this member (66) and that
        /// one cannot be told apart by code alone.
        /// </summary>
        [EnumMember]
        [ReportString("Bench minor")]
        [LiveStreamMessageQualifier("benchminor")]
        [Abbreviation("BE")]
        BenchMinor,

        [EnumMember]
        [ReportString("Charging the goaltender")]
        [LiveStreamMessageQualifier("chargingthegoaltender")]
        [Abbreviation("CG")]
        ChargingTheGoalkeeper,

        [EnumMember]
        [ReportString("Lineup-Roster violation")]
        [LiveStreamMessageQualifier("lineuprosterviolation")]
        [Abbreviation("BE")]
        LineupRosterViolation,

        [EnumMember]
        [ReportString("Roughing the goaltender")]
        [LiveStreamMessageQualifier("roughingthegoaltender")]
        [Abbreviation("RG")]
        RoughingTheGoalkeeper,

        [EnumMember]
        [ReportString("Handling the puck")]
        [LiveStreamMessageQualifier("handlingthepuck")]
        [Abbreviation("HA")]
        HandlingThePuck,

        [EnumMember]
        [ReportString("Roughing after whistle")]
        [LiveStreamMessageQualifier("roughingafterwhistle")]
        [Abbreviation("RA")]
        RoughingAfterWhistle,

        /// <summary>
        /// This abbreviation is the two-character digit string '10' rather than letters, so code
        /// that expects alphabetic abbreviations would not match it.
        /// </summary>
        [EnumMember]
        [ReportString("Misconduct")]
        [LiveStreamMessageQualifier("misconduct")]
        [Abbreviation("10")]
        Misconduct,

        [EnumMember]
        [ReportString("Fighting")]
        [LiveStreamMessageQualifier("fighting")]
        [Abbreviation("FI")]
        Fighting,

        /// <summary>
        /// Disqualification is last with value 74, the highest defined value, so an integer above
        /// 74 cast to FoulType is not a named member and has none of these attributes.
        /// </summary>
        [EnumMember]
        [ReportString("Disqualification")]
        [LiveStreamMessageQualifier("disqualification")]
        [Abbreviation("DQ")]
        Disqualification,
    }
}
