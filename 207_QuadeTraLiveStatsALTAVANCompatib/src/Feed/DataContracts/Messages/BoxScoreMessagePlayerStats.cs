/*
 * Holds one player's volleyball box-score counts, identified by pno, and derives ratios from them.
 * The raw counts are public fields filled from their JSON keys, mostly int, with sAttackBlocked,
 * sPointsFromBlock, sBlocks and sPoints declared decimal. The derived values are get-only
 * properties, recomputed from the fields on every read and written out under their own keys; with
 * no setter, they keep nothing read back from input. Each ratio returns 0 when its divisor count
 * is zero instead of dividing, so a player with no attempts in a skill reports 0 rather than
 * throwing.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts.Messages
{
    [DataContract]
    public class BoxScoreMessagePlayerStats
    {
        [DataMember(Name = "pno")]
        public int Pno;
        /// <summary>
        /// Decimal unlike the other attack counts, which makes every attack ratio that subtracts it
        /// a decimal expression.
        /// </summary>
        [DataMember(Name = "sAttackBlocked")]
        public decimal sAttackBlocked;

        [DataMember(Name = "sAttackBlockedCovered")]
        public int sAttackBlockedCovered;

        [DataMember(Name = "sAttackError")]
        public int sAttackError;

        [DataMember(Name = "sPointsFromAttack")]
        public int sPointsFromAttack;

        [DataMember(Name = "sAttackNegative")]
        public int sAttackNegative;

        [DataMember(Name = "sAttackPositive")]
        public int sAttackPositive;

        [DataMember(Name = "sAttacks")]
        public int sAttacks;

        [DataMember(Name = "sBallHandlingError")]
        public int sBallHandlingError;

        [DataMember(Name = "sBlockAssist")]
        public int sBlockAssist;

        [DataMember(Name = "sBlockSolo")]
        public int sBlockSolo;

        [DataMember(Name = "sBlockNegative")]
        public int sBlockNegative;

        [DataMember(Name = "sBlockError")]
        public int sBlockError;

        [DataMember(Name = "sBlockInvasion")]
        public int sBlockInvasion;

        [DataMember(Name = "sPointsFromBlock")]
        public decimal sPointsFromBlock;

        [DataMember(Name = "sBlockPoor")]
        public int sBlockPoor;

        [DataMember(Name = "sBlockPositive")]
        public int sBlockPositive;

        /// <summary>
        /// Declared decimal, so sBlockEfficiency compares it with decimal.Zero before dividing.
        /// </summary>
        [DataMember(Name = "sBlocks")]
        public decimal sBlocks;

        [DataMember(Name = "sDigError")]
        public int sDigError;

        [DataMember(Name = "sDigNegative")]
        public int sDigNegative;

        [DataMember(Name = "sDigVeryPoor")]
        public int sDigVeryPoor;

        [DataMember(Name = "sDigPositive")]
        public int sDigPositive;

        [DataMember(Name = "sDigGood")]
        public int sDigGood;

        [DataMember(Name = "sDigPerfect")]
        public int sDigPerfect;

        [DataMember(Name = "sDigs")]
        public int sDigs;

        [DataMember(Name = "sFreeBallError")]
        public int sFreeBallError;

        [DataMember(Name = "sFreeBallGood")]
        public int sFreeBallGood;

        [DataMember(Name = "sFreeBallNegative")]
        public int sFreeBallNegative;

        [DataMember(Name = "sFreeBallVeryPoor")]
        public int sFreeBallVeryPoor;

        [DataMember(Name = "sFreeBallPositive")]
        public int sFreeBallPositive;

        [DataMember(Name = "sFreeBallPerfect")]
        public int sFreeBallPerfect;

        [DataMember(Name = "sFreeBalls")]
        public int sFreeBalls;

        [DataMember(Name = "sFreeBallVeryPositive")]
        public int sFreeBallVeryPositive;

        [DataMember(Name = "sPoints")]
        public decimal sPoints;

        [DataMember(Name = "sReceiveGood")]
        public int sReceiveGood;

        [DataMember(Name = "sReceiveError")]
        public int sReceiveError;

        [DataMember(Name = "sReceiveNegative")]
        public int sReceiveNegative;

        [DataMember(Name = "sReceiveVeryPoor")]
        public int sReceiveVeryPoor;

        [DataMember(Name = "sReceivePositive")]
        public int sReceivePositive;

        [DataMember(Name = "sReceives")]
        public int sReceives;

        [DataMember(Name = "sReceivePerfect")]
        public int sReceivePerfect;

        [DataMember(Name = "sServeError")]
        public int sServeError;

        [DataMember(Name = "sServeNegative")]
        public int sServeNegative;

        [DataMember(Name = "sPointsFromServe")]
        public int sPointsFromServe;

        [DataMember(Name = "sServePositive")]
        public int sServePositive;

        [DataMember(Name = "sServes")]
        public int sServes;

        [DataMember(Name = "sServeVeryPositive")]
        public int sServeVeryPositive;

        [DataMember(Name = "sServePoor")]
        public int sServePoor;

        [DataMember(Name = "sSetError")]
        public int sSetError;

        [DataMember(Name = "sSetNegative")]
        public int sSetNegative;

        [DataMember(Name = "sSetVeryPoor")]
        public int sSetVeryPoor;

        [DataMember(Name = "sSetGood")]
        public int sSetGood;

        [DataMember(Name = "sSetPositive")]
        public int sSetPositive;

        [DataMember(Name = "sSets")]
        public int sSets;

        [DataMember(Name = "sSetPerfect")]
        public int sSetPerfect;

        [DataMember(Name = "sAssists")]
        public int sAssists;

        [DataMember(Name = "sSetAssist")]
        public int sSetAssist;

        /// <summary>
        /// Points from attack minus blocked and errored attacks, over attempts. For example 10
        /// points, 2 blocked, 3 errors and 25 attacks give (10 - 2 - 3) / 25 = 0.2, and the value
        /// goes negative when blocked plus errors exceed points. The cast makes the subtraction and
        /// division decimal, not integer, arithmetic.
        /// </summary>
        [DataMember(Name = "sAttackEfficiency")]
        public decimal sAttackEfficiency => sAttacks != 0
            ? ((decimal)sPointsFromAttack - sAttackBlocked - sAttackError) / sAttacks
            : decimal.Zero;

        /// <summary>
        /// Same formula as sAttackEfficiency, so both keys carry equal values; 10, 2 and 3 over 25
        /// attacks give 0.2 here too.
        /// </summary>
        [DataMember(Name = "sAttackPercentage")]
        public decimal sAttackPercentage => sAttacks != 0
            ? ((decimal) sPointsFromAttack - sAttackBlocked - sAttackError) / sAttacks
            : decimal.Zero;

        /// <summary>
        /// A sum with no division, so it needs no zero guard; the int error count widens to decimal
        /// because sAttackBlocked is decimal, e.g. 3 + 2 = 5.
        /// </summary>
        [DataMember(Name = "sAttackErrorTotal")]
        public decimal sAttackErrorTotal => sAttackError + sAttackBlocked;

        /// <summary>
        /// Share of attempts that scored: 10 points over 25 attacks gives 0.4.
        /// </summary>
        [DataMember(Name = "sAttackPositivity")]
        public decimal sAttackPositivity => sAttacks != 0 ? (decimal)sPointsFromAttack / sAttacks : decimal.Zero;

        /// <summary>
        /// For example 4 block points, 1 positive, 0 invasions and 1 error over 8 blocks give (4 -
        /// 1 - 0 - 1) / 8 = 0.25.
        /// </summary>
        [DataMember(Name = "sBlockEfficiency")]
        public decimal sBlockEfficiency => sBlocks != decimal.Zero ? (sPointsFromBlock - sBlockPositive - sBlockInvasion - sBlockError)/sBlocks : decimal.Zero;

        /// <summary>
        /// Subtracts sDigError from sDigPositive. Example: 6 positive, 2 errors,
        /// 20 digs gives 0.2.
        /// </summary>
        [DataMember(Name = "sDigEfficiency")]
        public decimal sDigEfficiency => sDigs != 0 ? (decimal)(sDigPositive - sDigError) / sDigs : decimal.Zero;

        /// <summary>
        /// The only derived value that is rounded, to 3 places using decimal.Round's default
        /// round-half-to-even rule. For example 3 perfect + 4 positive - (1 very poor + 2 errors) =
        /// 4, over 9 free balls, is 0.4444..., written as 0.444. The int difference is formed
        /// before the cast.
        /// </summary>
        [DataMember(Name = "sFreeBallEfficiency")]
        public decimal sFreeBallEfficiency => sFreeBalls != 0 ? decimal.Round((decimal)(sFreeBallPerfect + sFreeBallPositive - (sFreeBallVeryPoor + sFreeBallError))/sFreeBalls, 3) : decimal.Round(decimal.Zero, 3);

        /// <summary>
        /// An int count, not a ratio: 20 receives with 3 errors give 17. sReceivePercentage divides
        /// this same difference by sReceives.
        /// </summary>
        [DataMember(Name = "sReceive0")]
        public int sReceive0 => sReceives - sReceiveError;

        /// <summary>
        /// Reception counts divided by sReceives, so it is zero whenever there are no receptions.
        /// </summary>
        [DataMember(Name = "sReceiveEfficiency")]
        public decimal sReceiveEfficiency => sReceives != 0 ? (decimal)(sReceivePerfect + sReceivePositive) / sReceives : decimal.Zero;

        /// <summary>
        /// Perfect receptions only, e.g. 5 of 20 receives gives 0.25.
        /// </summary>
        [DataMember(Name = "sReceiveExcellentPercentage")]
        public decimal sReceiveExcellentPercentage => sReceives != 0 ? (decimal)sReceivePerfect / sReceives : decimal.Zero;

        /// <summary>
        /// Same numerator and divisor as sReceiveEfficiency, so the two keys match; 5 perfect + 7
        /// positive over 20 gives 0.6.
        /// </summary>
        [DataMember(Name = "sReceivePositivePercentage")]
        public decimal sReceivePositivePercentage => sReceives != 0 ? (decimal)(sReceivePerfect + sReceivePositive) / sReceives : decimal.Zero;

        /// <summary>
        /// 20 receives with 3 errors give 17 / 20 = 0.85.
        /// </summary>
        [DataMember(Name = "sReceivePercentage")]
        public decimal sReceivePercentage => sReceives != 0 ? (decimal)(sReceives - sReceiveError) / sReceives : decimal.Zero;

        /// <summary>
        /// Points from serve plus positive and very positive serves: 2 + 3 + 1 over 24 serves gives
        /// 0.25.
        /// </summary>
        [DataMember(Name = "sServeEfficiency")]
        public decimal sServeEfficiency => sServes != 0 ? ((decimal)sPointsFromServe + sServePositive + sServeVeryPositive) / sServes : decimal.Zero;

        /// <summary>
        /// Not rounded, so 24 serves with 4 errors give 20 / 24 = 0.8333333333333333333333333333 at
        /// decimal's full precision.
        /// </summary>
        [DataMember(Name = "sServePercentage")]
        public decimal sServePercentage => sServes != 0 ? (decimal)(sServes - sServeError) / sServes : decimal.Zero;
        /// <summary>
        /// 2 serve points over 24 serves gives 0.0833....
        /// </summary>
        [DataMember(Name = "sServePositivity")]
        public decimal sServePositivity => sServes != 0 ? (decimal)sPointsFromServe / sServes : decimal.Zero;
        /// <summary>
        /// Divides sSetAssist, not sAssists: 10 set assists over 40 sets gives 0.25.
        /// </summary>
        [DataMember(Name = "sSetPercentage")]
        public decimal sSetPercentage => sSets != 0 ? (decimal)sSetAssist / sSets : decimal.Zero;
        /// <summary>
        /// 5 perfect + 7 positive - (1 error + 3 very poor) = 8, over 40 sets, gives 0.2.
        /// </summary>
        [DataMember(Name = "sSetEfficiency")]
        public decimal sSetEfficiency => sSets != 0 ?  (decimal)(sSetPerfect + sSetPositive - ( sSetError + sSetVeryPoor)) / sSets : decimal.Zero;
    }
}
