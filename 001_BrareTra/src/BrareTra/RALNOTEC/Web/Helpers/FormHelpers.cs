using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Routing;

namespace BrareTra.RALNOTEC.Web.Helpers
{
    /// <summary>
    /// The form helpers of the device registration, job merge and custom field pages.
    /// </summary>
    public static class FormHtmlHelpers
    {
        /// <summary>Marks the page's tab (ViewBag.Tab) that the layout shows as the current one.</summary>
        public static void SetTab(this HtmlHelper html, string tab)
        {
            html.ViewData["Tab"] = tab;
        }

        /// <summary>A partial view by its path.</summary>
        public static IHtmlString PartialView(this HtmlHelper html, string partialViewPath)
        {
            return html.Partial(partialViewPath);
        }

        /// <summary>The page's title heading.</summary>
        public static IHtmlString RenderTitle(this HtmlHelper html, string title)
        {
            html.ViewData["Title"] = title;
            return new HtmlString("<h1>" + html.Encode(title) + "</h1>");
        }

        /// <summary>The model error of the member, if any.</summary>
        public static IHtmlString RenderMessageFor<TModel, TValue>(this HtmlHelper<TModel> html, Expression<Func<TModel, TValue>> expression)
        {
            return html.ValidationMessageFor(expression) ?? MvcHtmlString.Empty;
        }

        /// <summary>
        /// A text box of the member whose value the page's script checks again at validationUrl
        /// after delay milliseconds without typing.
        /// </summary>
        public static IHtmlString RevalidatingTextBoxFor<TModel, TValue>(this HtmlHelper<TModel> html, Expression<Func<TModel, TValue>> expression, object validationUrl, int delay, object htmlAttributes)
        {
            var attributes = HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes);
            attributes["data-revalidate-url"] = validationUrl;
            attributes["data-revalidate-delay"] = delay;
            return html.TextBoxFor(expression, attributes);
        }

        /// <summary>The given attributes with the member's client validation attributes added.</summary>
        public static IDictionary<string, object> MergeHtmlAttributesForValidation<TModel, TValue>(this HtmlHelper<TModel> html, Expression<Func<TModel, TValue>> expression, object htmlAttributes)
        {
            var attributes = HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes);
            var name = ExpressionHelper.GetExpressionText(expression);
            var metadata = ModelMetadata.FromLambdaExpression(expression, html.ViewData);
            foreach (var validation in html.GetUnobtrusiveValidationAttributes(name, metadata))
                attributes[validation.Key] = validation.Value;
            return attributes;
        }

        /// <summary>A check box for each value of the member's list, each checked.</summary>
        public static IHtmlString CheckBoxListFor<TModel, TValue>(this HtmlHelper<TModel> html, Expression<Func<TModel, TValue>> expression)
        {
            var name = html.NameFor(expression).ToString();
            var values = ModelMetadata.FromLambdaExpression(expression, html.ViewData).Model as IEnumerable ?? new object[0];
            var list = new StringBuilder("<ul class=\"checkbox-list\">");
            foreach (var value in values)
            {
                var text = html.Encode(value);
                list.Append("<li><label><input type=\"checkbox\" name=\"").Append(name).Append("\" value=\"").Append(text)
                    .Append("\" checked=\"checked\" /> ").Append(text).Append("</label></li>");
            }
            return new HtmlString(list.Append("</ul>").ToString());
        }

        /// <summary>A file input posting the member.</summary>
        public static IHtmlString FileFor<TModel, TValue>(this HtmlHelper<TModel> html, Expression<Func<TModel, TValue>> expression, object htmlAttributes = null)
        {
            var input = new TagBuilder("input");
            input.MergeAttributes(HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes));
            input.MergeAttribute("type", "file");
            input.MergeAttribute("name", html.NameFor(expression).ToString());
            return new HtmlString(input.ToString(TagRenderMode.SelfClosing));
        }

        /// <summary>A label of the member marked as required.</summary>
        public static IHtmlString LabelRequiredFor<TModel, TValue>(this HtmlHelper<TModel> html, Expression<Func<TModel, TValue>> expression, string labelText = null)
        {
            return html.LabelFor(expression, labelText, new { @class = "required" });
        }

        /// <summary>The address of an action of the page's own controller.</summary>
        public static string ActionGuessController(this UrlHelper url, string action, object routeValues = null)
        {
            return url.Action(action, url.RequestContext.RouteData.GetRequiredString("controller"), routeValues);
        }

        /// <summary>The site's address (scheme, host and application path).</summary>
        public static string SiteUrl(this UrlHelper url)
        {
            var request = url.RequestContext.HttpContext.Request;
            return request.Url.GetLeftPart(UriPartial.Authority) + request.ApplicationPath.TrimEnd('/') + "/";
        }

        /// <summary>A parameter of the request's query string.</summary>
        public static string GetUrlParameter(this UrlHelper url, string name)
        {
            return url.RequestContext.HttpContext.Request.QueryString[name];
        }

        /// <summary>A button whose look and attributes are set one by one (Html.Button(text).ButtonType(…).Size(…)).</summary>
        public static ButtonBuilder Button(this HtmlHelper html, string text)
        {
            return new ButtonBuilder(text);
        }
    }

    /// <summary>The type attribute of a button.</summary>
    public enum ButtonType
    {
        Button,
        Submit,
        Reset
    }

    /// <summary>The size of a button.</summary>
    public enum ButtonSize
    {
        Default,
        Large,
        Small,
        ExtraSmall
    }

    /// <summary>A button built by its settings; written as HTML.</summary>
    public class ButtonBuilder : IHtmlString
    {
        private readonly TagBuilder _button = new TagBuilder("button");

        public ButtonBuilder(string text)
        {
            _button.SetInnerText(text);
            _button.MergeAttribute("type", "button");
            _button.AddCssClass("btn");
        }

        public ButtonBuilder ButtonType(ButtonType type)
        {
            _button.MergeAttribute("type", type.ToString().ToLowerInvariant(), true);
            return this;
        }

        public ButtonBuilder Size(ButtonSize size)
        {
            if (size != ButtonSize.Default)
                _button.AddCssClass(size == ButtonSize.Large ? "btn-lg" : size == ButtonSize.Small ? "btn-sm" : "btn-xs");
            return this;
        }

        public ButtonBuilder HtmlAttributes(object htmlAttributes)
        {
            foreach (var attribute in HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes))
            {
                if (attribute.Key == "class")
                    _button.AddCssClass(attribute.Value.ToString());
                else
                    _button.MergeAttribute(attribute.Key, attribute.Value.ToString(), true);
            }
            return this;
        }

        public string ToHtmlString()
        {
            return _button.ToString();
        }

        public override string ToString()
        {
            return ToHtmlString();
        }
    }
}
