using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace DorviNor
{
	public class SearchHelper
	{
		public SearchHelper()
		{
		}

		/// <summary>Selects the items from the supplied IEnumerable if the properties of the object contain the search value</summary>
		/// <returns>An IEnumerable with the filtered items</returns>
		/// <param name="items">An IEnumerable of type T</param>
		/// <param name="propNames">An array of properties to search on, a null value will result in all properties being searched</param>
		/// <param name="value">The value to search on</param>
		public static IEnumerable<T> SelectItems<T>(IEnumerable<T> items, string[] propNames, string value)
		{
			IEnumerable<PropertyInfo> props;

			// Null or empty names search every property; unknown names are skipped, so all-unknown
			// names match nothing.
			if (propNames != null && propNames.Count() > 0)
			{
				var propList = new List<PropertyInfo>();

				foreach (var propName in propNames)
				{
					var curProp = typeof(T).GetRuntimeProperty(propName);

					if (curProp != null)
					{
						propList.Add(curProp);
					}
				}

				props = propList.ToArray();
			}
			else
			{
				props = typeof(T).GetRuntimeProperties();
			}

			// Only string properties are tested.
			props = props.Where(x => x != null && x.PropertyType == typeof(string));

			Expression expression = null;
			var p = Expression.Parameter(typeof(T), "x");
			// value must not be null; ToUpper is called on it.
			var e = Expression.Constant(value.ToUpper());

			foreach (var prop in props)
			{
				var expr = GetPropertyExpression(prop, p, e);

				if (expression == null)
				{
					expression = expr;
				}
				else {
					// An item matches if any searched property contains the value.
					expression = Expression.OrElse(expression, expr);
				}
			}

			if (expression == null)
			{
				return new T[0];
			}

			var lamda = Expression.Lambda(expression, p);
			// Filtering is deferred until the result is enumerated.
			return items.Where((Func<T, bool>)lamda.Compile());
		}

		static Expression GetPropertyExpression(PropertyInfo prop, ParameterExpression paramExpr, ConstantExpression valueExpr)
		{
			var member = Expression.MakeMemberAccess(paramExpr, prop);
			// Binds StringExtensions.Contains, so case is ignored and null property values never
			// match.
			return Expression.Call(typeof(StringExtensions).GetRuntimeMethod("Contains", new[] { typeof(string), typeof(string) }), member, valueExpr);
		}
	}

	/// <summary>Extension methods for use on string objects</summary>
	public static class StringExtensions
	{
		/// <summary>Tests if the current string contains the supplied parameter</summary>
		/// <returns>returns a bool, true if the source is equal to toCheck or contained within the source</returns>
		/// <param name="source">The source string to extend</param>
		/// <param name="toCheck">A string to compare against the source</param>
		public static bool Contains(this string source, string toCheck)
		{
			// IndexOf returns 0 for an empty string, so an empty search matches every non-null
			// string.
			return source != null && source.IndexOf(toCheck, StringComparison.OrdinalIgnoreCase) >= 0;
		}
	}
}
