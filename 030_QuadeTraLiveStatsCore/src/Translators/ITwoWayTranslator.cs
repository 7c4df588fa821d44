namespace QuadeTra.LiveStats.Core.Translators
{
    /// <summary>
    /// Converts between a source type and a target type in both directions.
    /// </summary>
    public interface ITwoWayTranslator<TSource, TTarget>
    {
        TTarget ToTarget(TSource source);

        TSource ToSource(TTarget target);
    }
}
