/*
 * Categories that foul subtypes are reduced to for simplified foul tracking.
 */
namespace QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;

public enum SimplifiedFoulType
{
    Personal, 
    Technical,
    Unsportsmanlike,
    Disqualifying,
    Bench,
    Coach,
    GameDisqualification,
    Fighting,
    FightingAccompanyingDelegationMember,
    Unknown
}
