/*
 * Turns a foul record from the action log into a play-by-play node and produces its text. The Foul
 * constructor maps the model's subtype and derives a free-throw threshold. When the model carries
 * them, it hangs a FoulOn child and a Turnover child under itself, so the fouled player and any
 * turnover appear as nested actions. Display text is built from localized resources, and the game
 * summary text reads per-team and per-player stats summaries that are assigned on the action after
 * construction. FoulOn keeps a reference back to its Foul, reports it as its parent and
 * contributes a summary counting one foul drawn.
 */
using System;
using QuadeTra.LiveStats.Basketball.PlayByPlay.Properties;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Team;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Foul;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Utils;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.PlayByPlay.Model.GameActions
{

    /// <summary>
    /// Play-by-play action for a committed foul; its children are added only in the constructor, in
    /// the order FoulOn then Turnover.
    /// </summary>
    public sealed class Foul : GameAction
    {
        /// <summary>
        /// Subtype converted by ToFoulType from the model's subtype; it alone selects the
        /// description built in GetDisplayString.
        /// </summary>
        public FoulSubtype Type { get; }
        /// <summary>
        /// Either 1 or 0, fixed at construction from the awarded free-throw count.
        /// </summary>
        public int FreeThrowsThreshold { get; }

        public Foul(FoulModel foulModel) : base(foulModel)
        {
            Type = foulModel.Subtype.ToFoulType();
            // Only OneAndOne yields 1; every other AwardedFreeThrows value, such as a multi-shot
            // award, yields 0.
            FreeThrowsThreshold = foulModel.AwardedFreeThrowsCount == AwardedFreeThrows.OneAndOne ? 1 : 0;

            // The fouled player is optional in the model; when it is absent this foul has no
            // FoulOn child.
            if (foulModel.FoulOn != null)
            {
                AddChild(new FoulOn(foulModel.FoulOn, this));
            }

            // A turnover attached to the foul becomes a child after any FoulOn, and it receives
            // this foul as its related action.
            if (foulModel.OffensiveFoulTurnover != null)
            {
                AddChild(new Turnover(foulModel.OffensiveFoulTurnover, this));
            }
        }

        /// <summary>
        /// Builds the long description from Type. Most subtypes give the foul word followed by the
        /// subtype text, so Shooting renders as the foul text, a space and the shooting text in the
        /// resource language. A block of delay and bench subtypes puts the technical word first,
        /// and any subtype without a case falls back to the bare foul word.
        /// </summary>
        public override string GetDisplayString(GameTypeDto gameType = GameTypeDto.Basketball)
        {
            string foulDescription;
            switch (Type)
            {
                case FoulSubtype.BenchTechnical:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeBenchTechnical;
                    break;
                case FoulSubtype.BenchTechnicalCategory1:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeBenchTechnicalCategory1;
                    break;
                case FoulSubtype.CoachDisqualifying:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeCoachDisqualifying;
                    break;
                case FoulSubtype.CoachTechnical:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeCoachTechnical;
                    break;
                case FoulSubtype.CoachTechnicalCategory1:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeCoachTechnicalCategory1;
                    break;
                case FoulSubtype.DisqualifyingShooting:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeDisqualifyingShooting;
                    break;
                case FoulSubtype.Offensive:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeOffensice;
                    break;
                case FoulSubtype.Disqualifying:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeDisqualifying;
                    break;
                case FoulSubtype.NonShooting:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeNonShooting;
                    break;
                case FoulSubtype.Shooting:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeShooting;
                    break;
                case FoulSubtype.Technical:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeTechnical;
                    break;
                case FoulSubtype.TechnicalLifting:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeTechnicalLifting;
                    break;
                case FoulSubtype.Unsportsmanlike:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeUnsportsmanlike;
                    break;
                case FoulSubtype.UnsportsmanlikeShooting:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeUnsportsmanlikeShooting;
                    break;
                case FoulSubtype.ClassATechnical:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeClassATechnical;
                    break;
                case FoulSubtype.ClassBTechnical:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeClassBTechnical;
                    break;
                case FoulSubtype.AdministrativeTechnical:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeAdministrativeTechnical;
                    break;
                case FoulSubtype.DoubleTechnical:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeDoubleTechnical;
                    break;
                case FoulSubtype.Flagrant2Technical:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeFlagrant2Technical;
                    break;
                case FoulSubtype.ContactDeadBallTechnical:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeContactDeadBallTechnical;
                    break;
                // The indirect and direct coach technicals draw on the shorter IndirectTechnical
                // and DirectTechnical resource entries.
                case FoulSubtype.IndirectCoachTechnical:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeIndirectTechnical;
                    break;
                case FoulSubtype.DirectCoachTechnical:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeDirectTechnical;
                    break;
                case FoulSubtype.PlayerTechnical:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypePlayerTechnical;
                    break;
                case FoulSubtype.ClassACoachTechnical:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeClassACoachTechnical;
                    break;
                case FoulSubtype.ClassABenchTechnical:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeClassABenchTechnical;
                    break;
                case FoulSubtype.ClassBCoachTechnical:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeClassBCoachTechnical;
                    break;
                case FoulSubtype.ClassBBenchTechnical:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeClassBBenchTechnical;
                    break;
                case FoulSubtype.DoubleCoachTechnical:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeDoubleCoachTechnical;
                    break;
                case FoulSubtype.DoubleBenchTechnical:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeDoubleBenchTechnical;
                    break;
                // These seven cases read technical, then foul, then the specific reason, unlike
                // the cases above. For example, ExcessiveTimeoutTechnical renders as the technical
                // text, the foul text and the excessive-timeout text separated by single spaces.
                case FoulSubtype.DelayHuddlesBenchTechnical:
                    foulDescription = $"{Resources.FoulTypeTechnical} {Resources.Foul} {Resources.FoulTypeDelayHuddlesBenchTechnical}";
                    break;
                case FoulSubtype.DelayCourtNotReadyBenchTechnical:
                    foulDescription = $"{Resources.FoulTypeTechnical} {Resources.Foul} {Resources.FoulTypeDelayCourtNotReadyBenchTechnical}";
                    break;
                case FoulSubtype.DelayBoundaryPlaneBenchTechnical:
                    foulDescription = $"{Resources.FoulTypeTechnical} {Resources.Foul} {Resources.FoulTypeDelayBoundaryPlaneBenchTechnical}";
                    break;
                case FoulSubtype.DelayInterferingWithBallBenchTechnical:
                    foulDescription = $"{Resources.FoulTypeTechnical} {Resources.Foul} {Resources.FoulTypeDelayInterferingWithBallBenchTechnical}";
                    break;
                case FoulSubtype.FakingBeingFouledBenchTechnical:
                    foulDescription = $"{Resources.FoulTypeTechnical} {Resources.Foul} {Resources.FoulTypeFakingBeingFouledBenchTechnical}";
                    break;
                case FoulSubtype.ExcessiveTimeoutTechnical:
                    foulDescription = $"{Resources.FoulTypeTechnical} {Resources.Foul} {Resources.FoulTypeExcessiveTimeoutTechnical}";
                    break;
                case FoulSubtype.TooManyPlayersParticipatingTechnical:
                    foulDescription = $"{Resources.FoulTypeTechnical} {Resources.Foul} {Resources.FoulTypeTooManyPlayersParticipatingTechnical}";
                    break;
                // Personal uses the general Personal resource rather than an entry prefixed with
                // FoulType.
                case FoulSubtype.Personal:
                    foulDescription = Resources.Foul + " " + Resources.Personal;
                    break;
                case FoulSubtype.LooseBall:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeLooseBall;
                    break;
                case FoulSubtype.Flagrant1:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeFlagrant1;
                    break;
                case FoulSubtype.Flagrant2:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeFlagrant2;
                    break;
                // The plain Double subtype maps to the double-personal text, which is distinct
                // from the DoubleTechnical, DoubleCoachTechnical and DoubleBenchTechnical cases
                // above.
                case FoulSubtype.Double:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeDoublePersonal;
                    break;
                case FoulSubtype.Intentional:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeIntentional;
                    break;
                case FoulSubtype.ThrowIn:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeThrowIn;
                    break;
                case FoulSubtype.Technical1:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeTechnical1;
                    break;
                case FoulSubtype.Technical2:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeTechnical2;
                    break;
                case FoulSubtype.Disruptive:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeDisruptive;
                    break;
                case FoulSubtype.DisruptiveShooting:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeDisruptiveShooting;
                    break;
                case FoulSubtype.Flagrant:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeFlagrant;
                    break;
                case FoulSubtype.FlagrantShooting:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeFlagrantShooting;
                    break;
                case FoulSubtype.Fighting:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeFighting;
                    break;
                case FoulSubtype.FightingActiveInvolvement:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeFightingActiveInvolvement;
                    break;
                case FoulSubtype.FightingLeavingBenchArea:
                    foulDescription = Resources.Foul + " " + Resources.FoulTypeFightingLeavingBenchArea;
                    break;
                // Any FoulSubtype value without a case here shows only the foul word, so a subtype
                // needs its own case to get specific text.
                default:
                    foulDescription = Resources.Foul;
                    break;
            }
            return foulDescription;
        }

        /// <summary>
        /// The short label is the same for every subtype.
        /// </summary>
        public override string GetShortDisplayString()
        {
            return Resources.FoulShort;
        }

        /// <summary>
        /// Shows running foul counts taken from the stats summaries. StatsSummaryForTeam is read in
        /// both branches, so it must be assigned before this is called. With a player count of 2
        /// and a team count of 5 the result is "(2 - 5)"; without a player summary it is only
        /// "(5)".
        /// </summary>
        public override string GetGameSummaryDisplayString()
        {
            return StatsSummaryForPlayer == null ? $"({StatsSummaryForTeam.FoulsCount})" : $"({StatsSummaryForPlayer.FoulsCount} - {StatsSummaryForTeam.FoulsCount})";
        }
    }

    /// <summary>
    /// Child action for the player who was fouled; it is created by the Foul constructor.
    /// </summary>
    public class FoulOn : GameAction
    {
        /// <summary>
        /// Owning foul, fixed at construction and returned by GetParent.
        /// </summary>
        private readonly Foul _foul;
        public FoulOn(FoulOnModel foulOnModel, Foul foul) : base(foulOnModel)
        {
            _foul = foul;
        }

        public override string GetDisplayString(GameTypeDto gameType = GameTypeDto.Basketball)
        {
            return Resources.FoulOn;
        }

        public override string GetShortDisplayString()
        {
            return Resources.FoulOnShort;
        }

        /// <summary>
        /// Empty when no player summary is attached; otherwise it shows the player's foul-on total
        /// in parentheses, such as "(4)". No team total appears here.
        /// </summary>
        public override string GetGameSummaryDisplayString()
        {
            return StatsSummaryForPlayer == null ? string.Empty : $"({StatsSummaryForPlayer.FoulOnsCount})";
        }

        /// <summary>
        /// Replaces the base null parent so callers can walk from the foul-on back to the foul it
        /// belongs to.
        /// </summary>
        public override GameAction GetParent()
        {
            return _foul;
        }

        /// <summary>
        /// Each FoulOn yields a summary with FoulOnsCount set to one and all other fields left at
        /// their defaults.
        /// </summary>
        internal override StatsSummary ConvertToStatsSummary()
        {
            return new StatsSummary
            {
                FoulOnsCount = 1
            };
        }
    }
}
