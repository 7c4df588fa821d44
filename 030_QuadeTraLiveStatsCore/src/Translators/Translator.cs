/*
 * Dispatches translation by the runtime type of the source, using one function registered per
 * concrete source type. A null source yields null.
 */
using System;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Core.Translators
{
    public sealed class Translator<TSource, TTarget> : ITranslator<TSource, TTarget>
        where TSource : class
        where TTarget : class
    {
        private readonly Dictionary<Type, Func<TSource, TTarget>> _translators = new Dictionary<Type, Func<TSource, TTarget>>();

        public void AddTranslator<TSpecificSource>(Func<TSpecificSource, TTarget> translateFunc)
            where TSpecificSource : TSource
        {
            // Registering the same source type twice throws, because Dictionary.Add rejects
            // duplicate keys.
            _translators.Add(typeof(TSpecificSource), source => translateFunc((TSpecificSource)source));
        }

        public TTarget Translate(TSource source)
        {
            if (source == null) return null;

            // The lookup uses the exact runtime type, so a subclass of a registered type is not
            // matched and falls through to the exception.
            if (_translators.TryGetValue(source.GetType(), out Func<TSource, TTarget> func))
                return func(source);

            throw new NotSupportedException($"Couldn't find translator for specified implementation of {typeof(TSource).Name}: {source.GetType()}");
        }
    }
}
