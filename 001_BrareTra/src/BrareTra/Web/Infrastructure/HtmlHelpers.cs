using System;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.UI;

namespace BrareTra.Web.Infrastructure
{
	public static class HtmlHelpers
	{
		public static void EnableClientSideViewValidation(this HtmlHelper helper)
		{
			// Both the helper's and the view context's flag are set so the rules are emitted for
			// this view.
			helper.EnableClientValidation(enabled: true);
			helper.ViewContext.ClientValidationEnabled = true;
		}

		public static HtmlString SetClassIf(this HtmlHelper html, bool setClassFlag, string setClassTo, string setClassElse = "")
		{
			return new HtmlString(setClassFlag ? setClassTo : setClassElse);
		}

		public static HtmlString SetAttributeIf(this HtmlHelper html, string attributeName, bool setAttributeFlag, string setAttributeTo, string setAttributeElse = "")
		{
			// The attribute is written in either case, so a false flag still emits name="" with
			// the else value; neither value is encoded.
			return new HtmlString(setAttributeFlag ? string.Format("{0}=\"{1}\"",attributeName, setAttributeTo) : string.Format("{0}=\"{1}\"",attributeName, setAttributeElse));
		}

		public static MvcHtmlString EmptyToNonBreakingSpace(this HtmlHelper html, string toCheck)
		{
			// Whitespace-only text also becomes a non-breaking space, so table cells keep their
			// height; other text is emitted unencoded.
			return String.IsNullOrEmpty(toCheck) || String.IsNullOrEmpty(toCheck.Trim()) ? new MvcHtmlString("&nbsp;") : new MvcHtmlString(toCheck);
		}

		/// <summary>Returns an HTML input element of type "checkbox" for each value that is set or not set in the value of the flags enum.</summary>
		/// <param name="htmlHelper">The HTML helper instance that this method extends.</param>
		/// <param name="expression">An expression that identifies the object that contains the properties to render.</param>
		/// <param name="enumValue">An enum value can be or'd together.</param>
		/// <param name="htmlAttributes">An object that contains the HTML attributes to set for the element.</param>
		public static MvcHtmlString CheckBoxEnumFlagFor<TModel, TProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TProperty>> expression, Enum enumValue, object htmlAttributes)
		{
			
			MemberExpression body = expression.Body as MemberExpression;
			if (body == null)
			{
				throw new ArgumentException("Lambda must refer to a property.");
			}
			PropertyInfo propertyInfo = body.Member as PropertyInfo;
			if (propertyInfo == null)
			{
				throw new ArgumentException("Lambda must refer to a property.");
			}

			// Get info about the type of the generic enum - and it's values
			var values = Enum.GetValues(propertyInfo.GetValue(htmlHelper.ViewData.Model, null).GetType());
			var sb = new StringBuilder();

			string name = ExpressionHelper.GetExpressionText(expression);

			// Loop thought the values
			foreach (uint i in values)
			{
				// Compare every value with value stored to get if the checkbox must be checked!
				ulong alike = Convert.ToUInt64(i) & Convert.ToUInt64(enumValue);

				// A value is set when all its bits are in enumValue; a zero member always matches,
				// so it is rendered as checked.
				bool isChecked = (alike == Convert.ToUInt64(i));

				// Build the input html tag
				{
					TagBuilder tag = new TagBuilder("input");
					tag.Attributes.Add("type", "checkbox");
					tag.Attributes.Add("name", name);
					if (isChecked)
					{
						tag.Attributes.Add("checked", "true");
					}
					// Invariant culture keeps the value a plain number that model binding can read
					// back.
					tag.Attributes.Add("value", i.ToString(System.Globalization.CultureInfo.InvariantCulture));

					sb.Append(tag.ToString(TagRenderMode.SelfClosing));
				}
			}
			return new MvcHtmlString(sb.ToString());
		}

	}
}
