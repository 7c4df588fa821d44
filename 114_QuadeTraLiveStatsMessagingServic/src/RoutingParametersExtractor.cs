/*
 * Reflects over RouteOn-marked declared properties to derive routing header names and values for
 * message types. GetAllRoutingProperties lists sorted dotted property paths, expanding properties
 * whose attribute sets UseInnerProperties into their marked nested properties. ExtractForPublish
 * builds compiled delegates once per message type, each reading one path and formatting it with
 * string.Format under the invariant culture. It caches them in a concurrent dictionary and returns
 * one message's header values by key. Nested paths through reference-type properties yield a null
 * argument to the format, rather than throwing, when an intermediate object is null.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using QuadeTra.LiveStats.Messaging.ServiceBus.DataContracts;

namespace QuadeTra.LiveStats.Messaging.ServiceBus
{
    public sealed class RoutingParametersExtractor : IRoutingParametersExtractor
    {
        /// <summary>
        /// The string.Format(IFormatProvider, string, object[]) overload, called from every
        /// compiled header delegate.
        /// </summary>
        private readonly MethodInfo stringFormatMethod;
        /// <summary>
        /// Keyed by the generic TMessage type, not the runtime type of the message; each entry maps
        /// a dotted header name to a delegate taking the message as object.
        /// </summary>
        private readonly ConcurrentDictionary<Type, KeyValuePair<string, Func<object, string>>[]> cachedProperties 
            = new ConcurrentDictionary<Type, KeyValuePair<string, Func<object, string>>[]>();

        public RoutingParametersExtractor()
        {
            stringFormatMethod = typeof(string).GetMethod("Format", new[] { typeof(IFormatProvider), typeof(string), typeof(object[]) });
        }

        public IList<string> GetAllRoutingProperties(Type messageType)
        {
            // DeclaredProperties skips inherited properties; each property is paired with its
            // RouteOn attribute, if any, and unmarked properties are filtered out.
            var propertyInfos = messageType.GetTypeInfo().DeclaredProperties.ToDictionary(p => p, p => p.GetCustomAttributes(typeof(RouteOnAttribute), true).FirstOrDefault() as RouteOnAttribute)
               .Where(kvp => kvp.Value != null);
            var propertyList = new List<string>();
            foreach (var kvp in propertyInfos)
            {
                var properties = new[] { kvp.Key.Name };
                if (kvp.Value.UseInnerProperties)
                {
                    // With UseInnerProperties the property's own name is replaced by its nested
                    // paths. For example, Score marked this way with marked Home and Away yields
                    // "Score.Away" and "Score.Home", not "Score".
                    properties = RecurseGetPropertyExpressions(kvp.Key.Name, kvp.Key.PropertyType).ToArray();
                }
                propertyList.AddRange(properties);
            }
            return propertyList.OrderBy(x => x).ToList();
        }


        /// <summary>
        /// Returns full dotted paths under propertyName; a deeper UseInnerProperties property
        /// expands recursively, otherwise its name is appended.
        /// </summary>
        private static IEnumerable<string> RecurseGetPropertyExpressions(string propertyName, Type type)
        {
            var propertyInfos = type.GetTypeInfo().DeclaredProperties.ToDictionary(p => p, p => p.GetCustomAttributes(typeof(RouteOnAttribute), true).FirstOrDefault() as RouteOnAttribute)
                .Where(kvp => kvp.Value != null);

            foreach (var kvp in propertyInfos)
            {
                if (kvp.Value.UseInnerProperties)
                {
                    foreach (var prop in RecurseGetPropertyExpressions(kvp.Key.Name, kvp.Key.PropertyType))
                    {
                        yield return propertyName + "." + prop;
                    }
                }
                else
                {
                    yield return propertyName + "." + kvp.Key.Name;
                }
            }
        }

        public IDictionary<string, string> ExtractForPublish<TMessage>(TMessage message)
        {
            var messageType = typeof(TMessage);

            // On first use for a type, the factory wraps each typed delegate in one that casts
            // object back to TMessage. Later calls only invoke the cached delegates on this
            // message.
            return cachedProperties.GetOrAdd(
                messageType,
                x => GetHeaderKeyFunctions<TMessage>().Select(y => new KeyValuePair<string, Func<object, string>>(y.Key, z => y.Value.Invoke((TMessage)z))).ToArray())
                .OrderBy(x => x.Key)
                .ToDictionary(p => p.Key, p => p.Value.Invoke(message));
        }

        private IEnumerable<KeyValuePair<string, Func<TMessage, string>>> GetHeaderKeyFunctions<TMessage>()
        {
            var messageType = typeof(TMessage);
            var propertyInfos = messageType.GetTypeInfo().DeclaredProperties.ToDictionary(p => p, p => p.GetCustomAttributes(typeof(RouteOnAttribute), true).FirstOrDefault() as RouteOnAttribute)
                .Where(kvp => kvp.Value != null);

            foreach (var prop in propertyInfos)
            {
                // Builds, per marked property, the expression m.Prop that every header for that
                // property starts from.
                var typedParameterExpression = Expression.Parameter(messageType);
                var typedPropertyExpression = Expression.Property(typedParameterExpression, prop.Key);
                var propertyExpressions = new List<PropertyExpression>(new[] { new PropertyExpression(prop.Key.Name, typedPropertyExpression, prop.Value.FormatString) });

                if (prop.Value.UseInnerProperties)
                {
                    // Nested paths replace the property's own entry, and the top-level property
                    // name is prefixed onto each path relative to it.
                    propertyExpressions = RecurseCreatePropertyExpressions(typedPropertyExpression, prop.Key.PropertyType)
                        .Select(x => new PropertyExpression(prop.Key.Name + "." + x.PropertyName, x.PropertyValueExpression, x.FormatString))
                        .ToArray()
                        .ToList();
                }

                foreach (var propertyExpression in propertyExpressions)
                {
                    // Boxes the property value so it fits the object[] argument of string.Format.
                    var convertExpression = Expression.Convert(propertyExpression.PropertyValueExpression, typeof(object));
                    var newArrayInitExpr = Expression.NewArrayInit(typeof(object), convertExpression);
                    // Compiles m => string.Format(InvariantCulture, FormatString, new object[] {
                    // (object)m.Path }); with FormatString "{0}" and a value of 3 the header is
                    // "3".
                    var finalExpression = Expression.Lambda<Func<TMessage, string>>(Expression.Call(stringFormatMethod, Expression.Constant(CultureInfo.InvariantCulture), Expression.Constant(propertyExpression.FormatString), newArrayInitExpr), typedParameterExpression);

                    yield return new KeyValuePair<string, Func<TMessage, string>>(propertyExpression.PropertyName, finalExpression.Compile());
                }
            }
        }

        private static IEnumerable<PropertyExpression> RecurseCreatePropertyExpressions(Expression innerExpression, Type type)
        {
            var propertyInfos =
                type.GetTypeInfo().DeclaredProperties.ToDictionary(p => p, p => p.GetCustomAttributes(typeof(RouteOnAttribute), true).FirstOrDefault() as RouteOnAttribute)
                .Where(kvp => kvp.Value != null);

            foreach (var prop in propertyInfos)
            {
                var memberExpression = Expression.Property(innerExpression, prop.Key);
                if (prop.Value.UseInnerProperties)
                {
                    foreach (var propertyExpression in RecurseCreatePropertyExpressions(memberExpression, prop.Key.PropertyType))
                    {
                        // Only reference-type parents get a null guard, since value-type parents
                        // cannot be null; the guard checks the parent before any deeper access
                        // runs.
                        Expression conditional = innerExpression.Type.GetTypeInfo().IsValueType
                            ? propertyExpression.PropertyValueExpression
                            : Expression.Condition(Expression.ReferenceEqual(innerExpression, Expression.Constant(null)),
                                                 Expression.Constant(null), propertyExpression.PropertyValueExpression);
                        // Each level prefixes its own name, so the names grow into full paths
                        // relative to the type first passed in.
                        yield return new PropertyExpression(prop.Key.Name + "." + propertyExpression.PropertyName, conditional, propertyExpression.FormatString);
                    }
                }
                else
                {
                    // The leaf value is boxed to object so both branches of the null guard share
                    // one type.
                    var convertExpression = Expression.Convert(memberExpression, typeof(object));
                    Expression conditional = innerExpression.Type.GetTypeInfo().IsValueType
                        ? (Expression)convertExpression
                        : Expression.Condition(Expression.ReferenceEqual(innerExpression, Expression.Constant(null)),
                                                           Expression.Constant(null), convertExpression);
                    yield return new PropertyExpression(prop.Key.Name, conditional, prop.Value.FormatString);
                }
            }
        }

        /// <summary>
        /// A header path relative to the current recursion root, the expression computing its value
        /// as object, and the RouteOn format string to apply.
        /// </summary>
        private class PropertyExpression
        {
            public PropertyExpression(string propertyName, Expression propertyValueExpression, string formatString)
            {
                PropertyName = propertyName;
                PropertyValueExpression = propertyValueExpression;
                FormatString = formatString;
            }

            public string PropertyName { get; }
            public Expression PropertyValueExpression { get; }
            public string FormatString { get; }
        }
    }
}
