using System;

namespace QuadeTra.LiveStats.Core.Translators
{
    /// <summary>
    /// A two-way translator assembled from per-type conversions: a subclass registers one
    /// conversion for each concrete source type and one for each concrete target type. Lookup is by
    /// exact runtime type, as in Translator.
    /// </summary>
    public abstract class TwoWayTranslatorBase<TSource, TTarget> : ITwoWayTranslator<TSource, TTarget>
        where TSource : class
        where TTarget : class
    {
        private readonly Translator<TSource, TTarget> _sourceTranslator = new Translator<TSource, TTarget>();
        private readonly Translator<TTarget, TSource> _targetTranslator = new Translator<TTarget, TSource>();

        protected void AddSourceTranslator<TSpecificSource>(Func<TSpecificSource, TTarget> translateFunc)
            where TSpecificSource : TSource
        {
            _sourceTranslator.AddTranslator(translateFunc);
        }

        protected void AddTargetTranslator<TSpecificTarget>(Func<TSpecificTarget, TSource> translateFunc)
            where TSpecificTarget : TTarget
        {
            _targetTranslator.AddTranslator(translateFunc);
        }

        public TTarget ToTarget(TSource source) => _sourceTranslator.Translate(source);

        public TSource ToSource(TTarget target) => _targetTranslator.Translate(target);
    }
}
