/*
 * Holds a team's aggregated volleyball box-score counts and the ratios derived from them. Its
 * fields mirror the player counts without pno, plus sReceptionErrorforTeam. Its get-only
 * properties use the same formulas as BoxScoreMessagePlayerStats: each is recomputed from the
 * fields on every read, written under its own key, and returns 0 when its divisor count is zero.
 * The formulas are written out separately in both classes, so a change to one must be repeated in
 * the other to keep team and player figures consistent.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts.Messages
{
    [DataContract]
    public class BoxScoreMessageTeamStats
    {
        /// <summary>
        /// Decimal, so attack ratios that subtract it are computed in decimal.
        /// </summary>
        [DataMember(Name = "sAttackBlocked")]
        public decimal sAttackBlocked;

        [DataMember(Name = "sAttackBlockedCovered")]
        public int sAttackBlockedCovered;

        [DataMember(Name = "sAttackError")]
        public int sAttackError;

        [DataMember(Name = "sPointsFromAttack")] public int sPointsFromAttack;

        [DataMember(Name = "sAttackNegative")] public int sAttackNegative;

        [DataMember(Name = "sAttackPositive")] public int sAttackPositive;

        [DataMember(Name = "sAttacks")] public int sAttacks;

        [DataMember(Name = "sBallHandlingError")]
        public int sBallHandlingError;

        [DataMember(Name = "sBlockAssist")] public int sBlockAssist;

        [DataMember(Name = "sBlockSolo")] public int sBlockSolo;

        [DataMember(Name = "sBlockNegative")] public int sBlockNegative;

        [DataMember(Name = "sBlockError")] public int sBlockError;

        [DataMember(Name = "sBlockInvasion")] public int sBlockInvasion;

        [DataMember(Name = "sPointsFromBlock")]
        public decimal sPointsFromBlock;

        [DataMember(Name = "sBlockPoor")] public int sBlockPoor;

        [DataMember(Name = "sBlockPositive")] public int sBlockPositive;

        /// <summary>
        /// Decimal; sBlockEfficiency guards against decimal.Zero rather than integer 0.
        /// </summary>
        [DataMember(Name = "sBlocks")]
        public decimal sBlocks;

        [DataMember(Name = "sDigError")] public int sDigError;

        [DataMember(Name = "sDigNegative")] public int sDigNegative;

        [DataMember(Name = "sDigVeryPoor")] public int sDigVeryPoor;

        [DataMember(Name = "sDigPositive")] public int sDigPositive;

        [DataMember(Name = "sDigGood")] public int sDigGood;

        [DataMember(Name = "sDigPerfect")] public int sDigPerfect;

        [DataMember(Name = "sDigs")] public int sDigs;

        [DataMember(Name = "sFreeBallError")] public int sFreeBallError;

        [DataMember(Name = "sFreeBallGood")] public int sFreeBallGood;

        [DataMember(Name = "sFreeBallNegative")]
        public int sFreeBallNegative;

        [DataMember(Name = "sFreeBallVeryPoor")]
        public int sFreeBallVeryPoor;

        [DataMember(Name = "sFreeBallPositive")]
        public int sFreeBallPositive;

        [DataMember(Name = "sFreeBalls")] public int sFreeBalls;

        [DataMember(Name = "sFreeBallVeryPositive")]
        public int sFreeBallVeryPositive;

        [DataMember(Name = "sFreeBallPerfect")]
        public int sFreeBallPerfect;

        [DataMember(Name = "sPoints")]
        public decimal sPoints;

        [DataMember(Name = "sReceiveGood")] public int sReceiveGood;

        [DataMember(Name = "sReceiveError")] public int sReceiveError;

        [DataMember(Name = "sReceiveNegative")]
        public int sReceiveNegative;

        [DataMember(Name = "sReceiveVeryPoor")]
        public int sReceiveVeryPoor;

        [DataMember(Name = "sReceivePositive")]
        public int sReceivePositive;

        [DataMember(Name = "sReceives")] public int sReceives;

        [DataMember(Name = "sReceivePerfect")] public int sReceivePerfect;

        [DataMember(Name = "sServeError")] public int sServeError;

        [DataMember(Name = "sServeNegative")] public int sServeNegative;

        [DataMember(Name = "sPointsFromServe")]
        public int sPointsFromServe;

        [DataMember(Name = "sServePositive")] public int sServePositive;

        [DataMember(Name = "sServes")] public int sServes;

        [DataMember(Name = "sServeVeryPositive")]
        public int sServeVeryPositive;

        [DataMember(Name = "sServePoor")] public int sServePoor;

        [DataMember(Name = "sSetError")] public int sSetError;

        [DataMember(Name = "sSetNegative")] public int sSetNegative;

        [DataMember(Name = "sSetVeryPoor")] public int sSetVeryPoor;

        [DataMember(Name = "sSetGood")] public int sSetGood;

        [DataMember(Name = "sSetPositive")] public int sSetPositive;

        [DataMember(Name = "sSets")] public int sSets;

        [DataMember(Name = "sSetPerfect")] public int sSetPerfect;

        /// <summary>
        /// Present only on team stats, and none of the derived values below read it, so sReceive0
        /// and sReceivePercentage leave it out.
        /// </summary>
        [DataMember(Name = "sReceptionErrorforTeam")]
        public int sReceptionErrorforTeam;

        [DataMember(Name = "sAssists")] public int sAssists;

        [DataMember(Name = "sSetAssist")] public int sSetAssist;

        /// <summary>
        /// For example 40 attack points, 6 blocked, 9 errors and 100 attacks give (40 - 6 - 9) /
        /// 100 = 0.25, with decimal arithmetic throughout.
        /// </summary>
        [DataMember(Name = "sAttackEfficiency")]
        public decimal sAttackEfficiency => sAttacks != 0
            ? ((decimal)sPointsFromAttack - sAttackBlocked - sAttackError) / sAttacks
            : decimal.Zero;

        /// <summary>
        /// Identical formula to sAttackEfficiency, so the same inputs also give 0.25 here.
        /// </summary>
        [DataMember(Name = "sAttackPercentage")]
        public decimal sAttackPercentage => sAttacks != 0
            ? ((decimal) sPointsFromAttack - sAttackBlocked - sAttackError) / sAttacks
            : decimal.Zero;

        /// <summary>
        /// A plain sum with no divisor, so there is no zero case: 9 errors + 6 blocked = 15.
        /// </summary>
        [DataMember(Name = "sAttackErrorTotal")]
        public decimal sAttackErrorTotal => sAttackError + sAttackBlocked;

        /// <summary>
        /// 40 attack points over 100 attacks gives 0.4.
        /// </summary>
        [DataMember(Name = "sAttackPositivity")]
        public decimal sAttackPositivity => sAttacks != 0 ? (decimal)sPointsFromAttack / sAttacks : decimal.Zero;

        /// <summary>
        /// For example 12 block points, 2 positive, 1 invasion and 3 errors over 20 blocks give (12
        /// - 2 - 1 - 3) / 20 = 0.3.
        /// </summary>
        [DataMember(Name = "sBlockEfficiency")]
        public decimal sBlockEfficiency => sBlocks != decimal.Zero ? (sPointsFromBlock - sBlockPositive - sBlockInvasion - sBlockError) / sBlocks : decimal.Zero;

        /// <summary>
        /// The int difference is cast before dividing: 30 positive - 6 errors over 80 digs gives
        /// 0.3.
        /// </summary>
        [DataMember(Name = "sDigEfficiency")]
        public decimal sDigEfficiency => sDigs != 0 ? (decimal)(sDigPositive - sDigError) / sDigs : decimal.Zero;

        /// <summary>
        /// Rounded to 3 places with round-half-to-even. For example 8 perfect + 10 positive - (2
        /// very poor + 3 errors) = 13, over 30 free balls, is 0.4333..., written as 0.433.
        /// </summary>
        [DataMember(Name = "sFreeBallEfficiency")]
        public decimal sFreeBallEfficiency => sFreeBalls != 0 ? decimal.Round((decimal)(sFreeBallPerfect + sFreeBallPositive - (sFreeBallVeryPoor + sFreeBallError)) / sFreeBalls, 3) : decimal.Round(decimal.Zero, 3);

        /// <summary>
        /// An int count: 60 receives with 9 errors give 51.
        /// </summary>
        [DataMember(Name = "sReceive0")]
        public int sReceive0 => sReceives - sReceiveError;

        /// <summary>
        /// Divides by sReceives, so it is zero when there are no receptions.
        /// </summary>
        [DataMember(Name = "sReceiveEfficiency")]
        public decimal sReceiveEfficiency => sReceives != 0 ? (decimal)(sReceivePerfect + sReceivePositive) / sReceives : decimal.Zero;

        /// <summary>
        /// 15 perfect of 60 receives gives 0.25.
        /// </summary>
        [DataMember(Name = "sReceiveExcellentPercentage")]
        public decimal sReceiveExcellentPercentage => sReceives != 0 ? (decimal)sReceivePerfect / sReceives : decimal.Zero;

        /// <summary>
        /// Same value as sReceiveEfficiency: 15 perfect + 21 positive over 60 gives 0.6.
        /// </summary>
        [DataMember(Name = "sReceivePositivePercentage")]
        public decimal sReceivePositivePercentage => sReceives != 0 ? (decimal)(sReceivePerfect + sReceivePositive) / sReceives : decimal.Zero;

        /// <summary>
        /// 60 receives with 9 errors give 51 / 60 = 0.85.
        /// </summary>
        [DataMember(Name = "sReceivePercentage")]
        public decimal sReceivePercentage => sReceives != 0 ? (decimal)(sReceives - sReceiveError) / sReceives : decimal.Zero;

        /// <summary>
        /// 5 serve points + 10 positive + 3 very positive over 72 serves gives 0.25.
        /// </summary>
        [DataMember(Name = "sServeEfficiency")]
        public decimal sServeEfficiency => sServes != 0 ? ((decimal)sPointsFromServe + sServePositive + sServeVeryPositive) / sServes : decimal.Zero;

        /// <summary>
        /// 72 serves with 12 errors give 60 / 72 = 0.8333..., unrounded.
        /// </summary>
        [DataMember(Name = "sServePercentage")]
        public decimal sServePercentage => sServes != 0 ? (decimal)(sServes - sServeError) / sServes : decimal.Zero;
        /// <summary>
        /// 6 serve points over 72 serves gives 0.0833....
        /// </summary>
        [DataMember(Name = "sServePositivity")]
        public decimal sServePositivity => sServes != 0 ? (decimal)sPointsFromServe / sServes : decimal.Zero;
        /// <summary>
        /// Uses sSetAssist, not sAssists: 30 set assists over 120 sets gives 0.25.
        /// </summary>
        [DataMember(Name = "sSetPercentage")]
        public decimal sSetPercentage => sSets != 0 ? (decimal)sSetAssist / sSets : decimal.Zero;
        /// <summary>
        /// 15 perfect + 21 positive - (3 errors + 9 very poor) = 24, over 120 sets, gives 0.2.
        /// </summary>
        [DataMember(Name = "sSetEfficiency")]
        public decimal sSetEfficiency => sSets != 0 ?  (decimal)(sSetPerfect + sSetPositive - ( sSetError + sSetVeryPoor)) / sSets : decimal.Zero;
    }
}
