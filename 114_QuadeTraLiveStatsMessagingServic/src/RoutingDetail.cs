/*
 * Immutable, fluent list of routing key parameters for a message type. Each WithRoutingHeader call
 * copies the current parameters into a new dictionary, adds one entry and returns a new
 * RoutingDetail, leaving the original untouched. The expression overload turns a property path
 * such as m => m.A.B into the key "A.B" and formats the supplied value with the leaf property's
 * RouteOn format string. It rejects fields, methods and paths whose properties lack the required
 * attributes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using QuadeTra.LiveStats.Messaging.ServiceBus.DataContracts;

namespace QuadeTra.LiveStats.Messaging.ServiceBus
{
	public class RoutingDetail<TMessage> : RoutingDetail
	{
		public RoutingDetail()
			: base(new Dictionary<string, string>())
		{
		}

        /// <summary>
        /// Private, so callers can add parameters only through WithRoutingHeader, which always
        /// builds a new copy.
        /// </summary>
        private RoutingDetail(IEnumerable<KeyValuePair<string, string>> routingParameters)
			: base(routingParameters)
		{
		}

		public RoutingDetail<TMessage> WithRoutingHeader(KeyValuePair<string, string> routingHeader)
		{
			var currentRoutingHeaders = RoutingKeyParameters.ToDictionary(k => k.Key, k => k.Value);
			// Add throws ArgumentException on a duplicate key, so each key can appear only once
			// per detail.
			currentRoutingHeaders.Add(routingHeader.Key, routingHeader.Value);

		    return new RoutingDetail<TMessage>(currentRoutingHeaders);
		}

		public RoutingDetail<TMessage> WithRoutingHeader<TRoutingValue>(Expression<Func<TMessage, TRoutingValue>> property,
                                                                        TRoutingValue value)
		{
			var currentRoutingHeaders = RoutingKeyParameters.ToDictionary(k => k.Key, k => k.Value);
			var propertyAndValue = GetValidPropertyNameValueFromFunc(property, value);
			currentRoutingHeaders.Add(propertyAndValue.Key, propertyAndValue.Value);

			return new RoutingDetail<TMessage>(currentRoutingHeaders);
		}

		private KeyValuePair<string, string> GetValidPropertyNameValueFromFunc<TProperty>(Expression<Func<TMessage, TProperty>> property, TProperty value)
		{
			var member = property.Body as MemberExpression;
			if (member == null)
			{
				// A property whose type differs from TRoutingValue, such as a value type selected
				// as object, arrives wrapped in a Convert node, so the member is read from its
				// operand.
				if (property.Body.NodeType == ExpressionType.Convert || property.Body.NodeType == ExpressionType.ConvertChecked)
				{
					var unary = property.Body as UnaryExpression;
					if (unary != null)
					{
						member = unary.Operand as MemberExpression;
					}
				}

				if (member == null)
				{
					throw new ArgumentException(string.Format("Expression '{0}' refers to a method, not a property.",
																property));
				}
			}

			// Member can be a FieldInfo when the expression selects a field, and fields are
			// refused.
			var propertyInfo = member.Member as PropertyInfo;
			if (propertyInfo == null)
			{
				throw new ArgumentException(string.Format("Expression '{0}' refers to a field, not a property.",
																property));
			}

			var propName = propertyInfo.Name;
            // The leaf property must carry RouteOn, and its FormatString is the one used for the
            // value.
            var attribute = propertyInfo.GetCustomAttributes(typeof(RouteOnAttribute), true).FirstOrDefault() as RouteOnAttribute;
			if (attribute == null)
			{
			    throw new ArgumentException("Property " + propName + " does not have the RouteOn attribute, and will not be used when routing. ");
			}

			var me = member;
			// Walks outward from the leaf through parent member expressions until the lambda
			// parameter is reached, prefixing each name. For m => m.Score.Home the key goes "Home"
			// then "Score.Home", and Score itself must have RouteOn with UseInnerProperties.
			while ((me = me.Expression as MemberExpression) != null)
			{
				var pInfo = me.Member as PropertyInfo;
				if (pInfo == null)
				{
					throw new ArgumentException(string.Format("Expression '{0}' refers to a field, not a property.",
																property));
				}

				propName = pInfo.Name + "." + propName;
				
				var att = pInfo.GetCustomAttributes(typeof(RouteOnAttribute), true).FirstOrDefault() as RouteOnAttribute;
				if (att == null)
				{
				    throw new ArgumentException("Property " + pInfo.Name +
				                                " does not have the RouteOn attribute, and will not be used when routing. ");
				}

				if (!att.UseInnerProperties)
				{
				    throw new ArgumentException("Property " + pInfo.Name +
				                                " does not have the UseInnerProperties attribute set, and will not be used when routing. ");
				}
			}

			// The supplied argument is formatted, not a value read from any message, and the
			// invariant culture keeps the header text independent of thread culture.
			return new KeyValuePair<string, string>(propName, string.Format(CultureInfo.InvariantCulture, attribute.FormatString, value));
		}
	}

    /// <summary>
    /// Non-generic base that exposes the parameters read-only, so code can handle details without
    /// knowing the message type.
    /// </summary>
    public class RoutingDetail
    {
        protected RoutingDetail(IEnumerable<KeyValuePair<string, string>> routingParameters)
        {
            RoutingKeyParameters = routingParameters;
        }

        public IEnumerable<KeyValuePair<string, string>> RoutingKeyParameters { get; }
    }
}
