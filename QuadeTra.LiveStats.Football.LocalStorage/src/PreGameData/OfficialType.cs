namespace QuadeTra.LiveStats.Football.LocalStorage.PreGameData
{
    /// <summary>
    /// The official roles of the local game; BenchOfficial, ScoringOfficial and VideoReplayOfficial
    /// come from older pre-match data and have no seat in the football officials.
    /// </summary>
    public enum OfficialType
    {
        Referee,
        AssistantReferee,
        FourthOfficial,
        MatchCommissioner,
        AlternateOfficial,
        BenchOfficial,
        ScoringOfficial,
        VideoReplayOfficial
    }
}
