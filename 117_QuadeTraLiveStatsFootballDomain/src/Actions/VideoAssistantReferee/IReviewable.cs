namespace QuadeTra.LiveStats.Football.Domain.Actions.VideoAssistantReferee
{
    /// <summary>
    /// An action that a video assistant referee can review.
    /// </summary>
    internal interface IReviewable
    {
        VarAction Var { get; set; }
    }
}
