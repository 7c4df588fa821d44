/*
 * Fixed table of penalty codes, each paired with readable text, kept as shared static instances
 * rather than an enum so that every entry carries both strings. The constructor is internal, so
 * only this assembly can create entries. No member is public, so XmlSerializer would write none of
 * them. Static fields initialise in declaration order when the class is first used. The class does
 * not override Equals, so two instances with the same code are different objects, and a lookup has
 * to compare Code rather than the instances themselves.
 */
namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models.Plays
{
    public class StatCrewPenalty
    {
        /// <summary>
        /// Placeholder for a penalty with no known code: both Code and Description are null, so any
        /// code that reads either string must handle null.
        /// </summary>
        internal static readonly StatCrewPenalty Unknown = new StatCrewPenalty(null, null);
        /// <summary>
        /// Each of the 45 coded entries below has a distinct code of one to three characters; the
        /// two numeric codes match their player counts, 12 and 9 men on the field.
        /// </summary>
        internal static readonly StatCrewPenalty TwelveMenOnTheField = new StatCrewPenalty("12", "12 men on the field");
        internal static readonly StatCrewPenalty NineMenOnTheField = new StatCrewPenalty("9", "9 men on the field");
        internal static readonly StatCrewPenalty AssistingTheRunner = new StatCrewPenalty("AR", "assisting the runner");
        internal static readonly StatCrewPenalty Clipping = new StatCrewPenalty("CL", "clipping");
        internal static readonly StatCrewPenalty Crackback = new StatCrewPenalty("CB", "crackback");
        internal static readonly StatCrewPenalty DelayOfGame = new StatCrewPenalty("DG", "delay of game");
        internal static readonly StatCrewPenalty Encroachment = new StatCrewPenalty("EN", "Encroachment");
        internal static readonly StatCrewPenalty FaceMask = new StatCrewPenalty("FM", "face mask");
        internal static readonly StatCrewPenalty FailureToWearRequiredEquipment = new StatCrewPenalty("EQ", "failure to wear required equipment");
        internal static readonly StatCrewPenalty FalseStart = new StatCrewPenalty("FS", "false start");
        internal static readonly StatCrewPenalty HelpingRunner = new StatCrewPenalty("HR", "helping runner");
        internal static readonly StatCrewPenalty Holding = new StatCrewPenalty("HO", "holding");
        internal static readonly StatCrewPenalty IllegalBatting = new StatCrewPenalty("BB", "illegal batting");
        internal static readonly StatCrewPenalty IllegalBlock = new StatCrewPenalty("BL", "illegal block");
        /// <summary>
        /// Three-character codes such as CUT and DEF sit among two-character ones, so code that
        /// parses them cannot assume a fixed width.
        /// </summary>
        internal static readonly StatCrewPenalty IllegalCut = new StatCrewPenalty("CUT", "illegal cut");
        internal static readonly StatCrewPenalty IllegalDefense = new StatCrewPenalty("DEF", "illegal defense");
        internal static readonly StatCrewPenalty IllegalFairCatchSignal = new StatCrewPenalty("FC", "illegal fair catch signal");
        internal static readonly StatCrewPenalty IllegalFormation = new StatCrewPenalty("FO", "illegal formation");
        internal static readonly StatCrewPenalty IllegalForwardPass = new StatCrewPenalty("FP", "illegal forward pass");
        internal static readonly StatCrewPenalty IllegalHelmetContact = new StatCrewPenalty("HC", "illegal helmet contact");
        internal static readonly StatCrewPenalty IllegalKicking = new StatCrewPenalty("KK", "illegal kicking");
        internal static readonly StatCrewPenalty IllegalMotion = new StatCrewPenalty("MO", "illegal motion");
        internal static readonly StatCrewPenalty IllegalParticipation = new StatCrewPenalty("PA", "illegal participation");
        internal static readonly StatCrewPenalty IllegalProcedure = new StatCrewPenalty("PR", "illegal procedure");
        internal static readonly StatCrewPenalty IllegalShift = new StatCrewPenalty("SH", "illegal shift");
        internal static readonly StatCrewPenalty IllegalTouching = new StatCrewPenalty("TO", "illegal touching");
        internal static readonly StatCrewPenalty IllegalUseOfHands = new StatCrewPenalty("UH", "illegal use of hands");
        internal static readonly StatCrewPenalty IneligibleDownfieldOnPass = new StatCrewPenalty("ID", "ineligible downfield on pass");
        internal static readonly StatCrewPenalty IntentionalGrounding = new StatCrewPenalty("IG", "intentional grounding");
        internal static readonly StatCrewPenalty KickCatchingInterference = new StatCrewPenalty("KI", "kick catching interference");
        internal static readonly StatCrewPenalty NoncontactFoul = new StatCrewPenalty("NF", "noncontact foul");
        internal static readonly StatCrewPenalty NoYards = new StatCrewPenalty("NY", "no yards");
        internal static readonly StatCrewPenalty Offside = new StatCrewPenalty("OS", "offside");
        internal static readonly StatCrewPenalty OffsideDefense = new StatCrewPenalty("OD", "offside defense");
        internal static readonly StatCrewPenalty OutsideRushByDefense = new StatCrewPenalty("OR", "outside rush by defense");
        internal static readonly StatCrewPenalty PassInterference = new StatCrewPenalty("PI", "pass interference");
        internal static readonly StatCrewPenalty PersonalFoul = new StatCrewPenalty("PF", "personal foul");
        internal static readonly StatCrewPenalty PlayerDisqualification = new StatCrewPenalty("PD", "player disqualification");
        internal static readonly StatCrewPenalty RoughingHolder = new StatCrewPenalty("RH", "roughing holder");
        internal static readonly StatCrewPenalty RoughingPasser = new StatCrewPenalty("RP", "roughing passer");
        internal static readonly StatCrewPenalty RoughingTheKicker = new StatCrewPenalty("RK", "roughing the kicker");
        internal static readonly StatCrewPenalty SidelineInterference = new StatCrewPenalty("SI", "sideline interference");
        internal static readonly StatCrewPenalty SubstitutionInfraction = new StatCrewPenalty("SU", "substitution infraction");
        internal static readonly StatCrewPenalty Tripping = new StatCrewPenalty("TR", "tripping");
        internal static readonly StatCrewPenalty UnsportsmanlikeConduct = new StatCrewPenalty("UC", "unsportsmanlike conduct");

        /// <summary>
        /// Holds the short code, for example HO for Holding; among the entries here it is null only
        /// for Unknown.
        /// </summary>
        internal string Code { get; set; }
        /// <summary>
        /// Holds the readable text for the code, for example pass interference for PI; it is null
        /// only for Unknown.
        /// </summary>
        internal string Description { get; set; }

        /// <summary>
        /// Stores both strings as given, with no check for null or for duplicates, which is why
        /// Unknown can pass null for each.
        /// </summary>
        internal StatCrewPenalty(string code, string description)
        {
            Code = code;
            Description = description;
        }
    }
}
