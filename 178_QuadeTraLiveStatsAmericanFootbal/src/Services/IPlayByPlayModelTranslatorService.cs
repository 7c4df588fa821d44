/*
 * Builds play-by-play text for a fixture: coin toss, scoring and timeout messages, and sequences
 * of messages for a play or for a review action on that play.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay;
using System;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services
{
    public interface IPlayByPlayModelTranslatorService
    {
        string GetCoinTossMessage(string fixtureId, CoinTossType coinTossType);
        string GetScoringMessage(string fixtureId, Guid playId);
        string GetTimeoutMessage(string fixtureId, TimeoutAction timeout);
        /// <summary>
        /// Player names default to JerseyNumberAndName when no format is given; the review variant
        /// below shares that default.
        /// </summary>
        IEnumerable<PlayByPlayMessage> GetPlayByPlayMessages(string fixtureId, Guid playId, PlayerNameFormat format = PlayerNameFormat.JerseyNumberAndName);
        IEnumerable<PlayByPlayMessage> GetPlayByPlayMessagesForReviewAction(string fixtureId, Guid playId, PlayerNameFormat format = PlayerNameFormat.JerseyNumberAndName);
    }
}
