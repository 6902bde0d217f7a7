using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Routing;

namespace System.Web.Mvc.Html
{
    /// <summary>Field helpers of views that import no namespace of the site (task history, remote print users).</summary>
    public static class SiteFieldExtensions
    {
        /// <summary>A date picker field after its label; viewMode, language and format go to the page's picker script.</summary>
        public static IHtmlString BootstrapDateTimePicker(this HtmlHelper html, string name, IHtmlString label, string viewMode, string language, string format)
        {
            var input = new TagBuilder("input");
            input.MergeAttribute("type", "text");
            input.MergeAttribute("name", name);
            input.MergeAttribute("id", name);
            input.MergeAttribute("class", "form-control datetimepicker");
            input.MergeAttribute("data-date-viewmode", viewMode);
            input.MergeAttribute("data-date-language", language);
            input.MergeAttribute("data-date-format", format);
            return new HtmlString(label + input.ToString(TagRenderMode.SelfClosing));
        }

        /// <summary>The numbers of rows a page of a grid can show.</summary>
        public static IEnumerable<SelectListItem> GetWebGridPageItemsPerPageSelectList(this HtmlHelper html)
        {
            return new[] { 10, 25, 50, 100 }.Select(n => new SelectListItem { Text = n.ToString(), Value = n.ToString() });
        }

        /// <summary>An element id within the current field prefix (the form's partial), so ids stay unique on the page.</summary>
        public static string FlNameForId(this HtmlHelper html, string id)
        {
            return html.ViewData.TemplateInfo.GetFullHtmlFieldId(id);
        }

        /// <summary>A value as JSON, for the page's scripts.</summary>
        public static string ToJson(this object value)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(value);
        }
    }
}

namespace BrareTra.RALNOTEC.MVC.Helpers.Html
{
    /// <summary>The icon, button and report helpers of the job export pages.</summary>
    public static class ExportPageHelpers
    {
        public static IHtmlString Icon(this HtmlHelper html, string name)
        {
            return new HtmlString("<i class=\"icon icon-" + html.AttributeEncode(name) + "\"></i>");
        }

        public static IHtmlString SubmitButton(this HtmlHelper html, string text, IHtmlString icon, object htmlAttributes = null)
        {
            var button = new TagBuilder("button");
            button.MergeAttributes(HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes));
            button.MergeAttribute("type", "submit");
            button.InnerHtml = icon + " " + html.Encode(text);
            return new HtmlString(button.ToString());
        }

        /// <summary>A link styled as a button; an icon attribute names its icon.</summary>
        public static IHtmlString LinkButton(this HtmlHelper html, string url, string text, object htmlAttributes = null)
        {
            var attributes = HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes);
            var link = new TagBuilder("a");
            var icon = attributes.ContainsKey("icon") ? html.Icon(attributes["icon"].ToString()) + " " : string.Empty;
            attributes.Remove("icon");
            link.MergeAttributes(attributes);
            link.MergeAttribute("href", url);
            link.AddCssClass("btn");
            link.InnerHtml = icon + html.Encode(text);
            return new HtmlString(link.ToString());
        }

        /// <summary>A report part the page loads from url (with the parameters) into the element id, in the given file format.</summary>
        public static IHtmlString WidgetReport(this HtmlHelper html, string id, string url, object format, object parameters)
        {
            var widget = new TagBuilder("div");
            widget.MergeAttribute("id", id);
            widget.MergeAttribute("class", "widget-report");
            widget.MergeAttribute("data-format", Convert.ToString(format));
            var query = string.Join("&", new RouteValueDictionary(parameters).Select(p => p.Key + "=" + HttpUtility.UrlEncode(Convert.ToString(p.Value))));
            widget.MergeAttribute("data-url", url + (url != null && url.Contains("?") ? "&" : "?") + query);
            return new HtmlString(widget.ToString());
        }
    }
}

namespace BrareTra.RALNOTEC.MVC.Helpers.URL
{
    public static class ExportUrlHelpers
    {
        /// <summary>The dialog that changes an export's exporter settings (JobExport/ChangeExporterConfig).</summary>
        public static string ChangeExporterConfigurationDialog(this UrlHelper url, object exportId, object exporterType)
        {
            return url.Action("ChangeExporterConfig", "JobExport", new { id = exportId, exporterType });
        }
    }
}

namespace BrareTra.RALNOTEC.Web.Extensions
{
    public static class SelectHtmlHelpers
    {
        /// <summary>A style sheet link.</summary>
        public static IHtmlString StyleSheet(this HtmlHelper html, string path)
        {
            return new HtmlString("<link rel=\"stylesheet\" type=\"text/css\" href=\"" + UrlHelper.GenerateContentUrl(path, html.ViewContext.HttpContext) + "\" />");
        }

        /// <summary>
        /// A drop-down list of the member (one choice to pick), its field name under htmlFieldPrefix,
        /// with an empty first choice when asked.
        /// </summary>
        public static IHtmlString PA7DropDownForPickOne<TModel, TValue>(this HtmlHelper<TModel> html, Expression<Func<TModel, TValue>> expression, IEnumerable<SelectListItem> choices, string optionLabel, object htmlAttributes = null, string htmlFieldPrefix = null, bool includeEmptyOption = false)
        {
            var templateInfo = html.ViewData.TemplateInfo;
            var prefix = templateInfo.HtmlFieldPrefix;
            templateInfo.HtmlFieldPrefix = htmlFieldPrefix ?? prefix;
            try
            {
                var value = Convert.ToString(ModelMetadata.FromLambdaExpression(expression, html.ViewData).Model);
                var items = choices.Select(c => new SelectListItem { Text = c.Text, Value = c.Value, Selected = c.Value == value }).ToList();
                return html.DropDownList(FieldName(expression), items, includeEmptyOption ? optionLabel ?? string.Empty : optionLabel, htmlAttributes);
            }
            finally
            {
                templateInfo.HtmlFieldPrefix = prefix;
            }
        }

        /// <summary>
        /// The field name of the expression's member; of a grid row's member (x => row.Member, the row captured)
        /// the member's name, as the row's variable is no field of the posted model.
        /// </summary>
        internal static string FieldName(LambdaExpression expression)
        {
            var name = ExpressionHelper.GetExpressionText(expression);
            var owner = (expression.Body as MemberExpression)?.Expression as MemberExpression;
            return owner != null && owner.Expression is ConstantExpression && owner.Member.Name != "Model" ? name.Substring(owner.Member.Name.Length + 1) : name;
        }
    }
}

namespace BrareTra
{
    /// <summary>Choices as list items.</summary>
    public static class NameValueConverter
    {
        /// <summary>The choices (name and value pairs, or plain values) as drop-down items.</summary>
        public static IEnumerable<SelectListItem> FormatValues<TKey, TValue>(IEnumerable<KeyValuePair<TKey, TValue>> choices)
        {
            return choices.Select(c => new SelectListItem { Value = Convert.ToString(c.Key), Text = Convert.ToString(c.Value) });
        }

        public static IEnumerable<SelectListItem> FormatValues<T>(IEnumerable<T> choices)
        {
            return choices.Select(c => new SelectListItem { Value = Convert.ToString(c), Text = Convert.ToString(c) });
        }

        /// <summary>The name and value pairs as a list of drop-down items.</summary>
        public static List<SelectListItem> ToSelectListItems<TKey, TValue>(this IEnumerable<KeyValuePair<TKey, TValue>> choices)
        {
            return FormatValues(choices).ToList();
        }
    }
}

namespace BrareTra.RALNOTEC.Utilities.Extensions
{
    public static class JobListHtmlHelpers
    {
        /// <summary>The heading of a job audit list (the auditor: all jobs or the signed-in user's).</summary>
        public static IHtmlString AuditorHeader(this HtmlHelper html, string auditor)
        {
            return new HtmlString("<div class=\"auditor-header\" data-auditor=\"" + html.AttributeEncode(auditor) + "\"></div>");
        }

        /// <summary>
        /// A dictionary as a script object (the one in ViewData under key when none is given): each name to its
        /// value, or to the name itself with showNames; an image value as its address.
        /// </summary>
        public static IHtmlString GetEditorDictionary(this ViewDataDictionary viewData, string key, IDictionary<string, string> values, HtmlHelper html, bool showNames, bool valueIsImage)
        {
            var entries = (values ?? viewData[key] as IDictionary<string, string> ?? new Dictionary<string, string>()).ToDictionary(e => e.Key,
                e => showNames ? e.Key : valueIsImage ? UrlHelper.GenerateContentUrl(e.Value, html.ViewContext.HttpContext) : e.Value);
            return new HtmlString(Newtonsoft.Json.JsonConvert.SerializeObject(entries));
        }

        /// <summary>The ViewData value under key as a script value (null when there is none).</summary>
        public static IHtmlString GetValue(this ViewDataDictionary viewData, string key)
        {
            return new HtmlString(Newtonsoft.Json.JsonConvert.SerializeObject(viewData[key]));
        }

        /// <summary>A time picker's first value: midnight and the given minutes (HH:mm).</summary>
        public static string TimeDefaultMinute(this HtmlHelper html, int minute)
        {
            return DateTime.Today.AddMinutes(minute).ToString("HH:mm");
        }
    }
}

namespace BrareTra.RALNOTEC.ImportExport
{
    public static class EncodingHtmlHelpers
    {
        /// <summary>A drop-down list of the text encodings a file can be written in.</summary>
        public static IHtmlString EncodingDropDownListFor<TModel, TValue>(this HtmlHelper<TModel> html, Expression<Func<TModel, TValue>> expression, object htmlAttributes = null)
        {
            var items = System.Text.Encoding.GetEncodings().Select(e => new SelectListItem { Value = e.Name, Text = e.DisplayName }).OrderBy(i => i.Text);
            return html.DropDownListFor(expression, items, htmlAttributes);
        }
    }
}

namespace BrareTra.RALNOTEC
{
    public static class IconHtmlHelpers
    {
        /// <summary>An icon of the site's images (Content/images/…svg), square of the given size.</summary>
        public static IHtmlString SvgIcon(this HtmlHelper html, string file, int size, string cssClass = null)
        {
            return html.PASvgIcon(file, size, size, cssClass);
        }

        public static IHtmlString PASvgIcon(this HtmlHelper html, string file, int width, int height, string cssClass = null)
        {
            var image = new TagBuilder("img");
            image.MergeAttribute("src", UrlHelper.GenerateContentUrl("~/Content/images/" + file, html.ViewContext.HttpContext));
            image.MergeAttribute("width", width.ToString());
            image.MergeAttribute("height", height.ToString());
            if (cssClass != null) image.AddCssClass(cssClass);
            return new HtmlString(image.ToString(TagRenderMode.SelfClosing));
        }
    }
}

namespace BrareTra.RALNOTEC.Web.ViewModels.JobExport
{
    public static class ExporterColumnHtmlHelpers
    {
        /// <summary>A drop-down list of the data transforms an export column can take.</summary>
        public static IHtmlString ExporterColumnDataTransformDropDownListFor<TModel, TValue, TAction>(this HtmlHelper<TModel> html, Expression<Func<TModel, TValue>> expression, IEnumerable<TAction> actions, string cssClass, object htmlAttributes = null)
        {
            var attributes = HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes);
            attributes["class"] = cssClass;
            var items = actions.Select(a => new SelectListItem { Value = a.ToString(), Text = a.ToString() });
            return html.DropDownListFor(expression, items, attributes);
        }
    }
}

namespace BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDevice
{
    /// <summary>The input fields of the device registration page: a field and its label in a column of the given classes.</summary>
    public static class DeviceFieldHtmlHelpers
    {
        public static IHtmlString UILabel<TModel, TValue>(this HtmlHelper<TModel> html, Expression<Func<TModel, TValue>> expression)
        {
            return html.LabelFor(expression);
        }

        public static IHtmlString UILabel(this HtmlHelper html, string name, string text)
        {
            return html.Label(name, text);
        }

        public static IHtmlString UILabelFor<TModel, TValue>(this HtmlHelper<TModel> html, Expression<Func<TModel, TValue>> expression)
        {
            return html.LabelFor(expression);
        }

        /// <summary>A text field of the member named by field, labelled by the label member, in a column of cssClass.</summary>
        public static IHtmlString UITextBoxMR<TModel, TLabel, TValue>(this HtmlHelper<TModel> html, Expression<Func<TModel, TLabel>> label, Expression<Func<TModel, TValue>> field, string cssClass)
        {
            return Column(cssClass, html.TextBoxFor(field).ToHtmlString() + html.LabelFor(label));
        }

        /// <summary>A text field of the member holding the given value.</summary>
        public static IHtmlString UITextBoxMR<TModel, TValue>(this HtmlHelper<TModel> html, Expression<Func<TModel, TValue>> field, object value, string cssClass, object htmlAttributes = null)
        {
            return html.UITextBoxMR(ExpressionHelper.GetExpressionText(field), value, cssClass, htmlAttributes);
        }

        public static IHtmlString UITextBoxMR(this HtmlHelper html, string name, object value, string cssClass, object htmlAttributes = null)
        {
            return Column(cssClass, html.TextBox(name, value, htmlAttributes).ToHtmlString());
        }

        public static IHtmlString UIHidden<TModel, TValue>(this HtmlHelper<TModel> html, Expression<Func<TModel, TValue>> expression)
        {
            return html.HiddenFor(expression);
        }

        /// <summary>A hidden field of the member and its model error.</summary>
        public static IHtmlString UIHiddenWithModelError<TModel, TValue>(this HtmlHelper<TModel> html, Expression<Func<TModel, TValue>> expression)
        {
            return new HtmlString(html.HiddenFor(expression).ToHtmlString() + html.ValidationMessageFor(expression));
        }

        public static IHtmlString UIValidationSummary(this HtmlHelper html, string message)
        {
            return html.ValidationSummary(message) ?? MvcHtmlString.Empty;
        }

        /// <summary>A file drop zone with the given text.</summary>
        public static IHtmlString UIFileInput(this HtmlHelper html, string text, string cssClass)
        {
            return new HtmlString("<div class=\"file-field " + html.AttributeEncode(cssClass) + "\"><input type=\"file\" name=\"file\" /><span>" + html.Encode(text) + "</span></div>");
        }

        /// <summary>The partial view named as the part member, of its value, in the dialog whose id the id member holds.</summary>
        public static IHtmlString RenderPartialFor<TModel, TId, TPart>(this HtmlHelper<TModel> html, Expression<Func<TModel, TId>> id, Expression<Func<TModel, TPart>> part)
        {
            var viewData = new ViewDataDictionary(html.ViewData) { { "ModalId", ModelMetadata.FromLambdaExpression(id, html.ViewData).Model } };
            return html.Partial(ExpressionHelper.GetExpressionText(part), ModelMetadata.FromLambdaExpression(part, html.ViewData).Model, viewData);
        }

        private static IHtmlString Column(string cssClass, string content)
        {
            return new HtmlString("<div class=\"input-field " + HttpUtility.HtmlAttributeEncode(cssClass) + "\">" + content + "</div>");
        }
    }
}

namespace BrareTra.RALNOTEC.Helpers
{
    /// <summary>
    /// The MVC form helpers for the precompiled views that import this namespace and not
    /// System.Web.Mvc.Html (the network settings' clean-up dialogs).
    /// </summary>
    public static class FormHelperImports
    {
        public static MvcHtmlString TextBoxFor<TModel, TProperty>(this HtmlHelper<TModel> html, Expression<Func<TModel, TProperty>> expression)
        {
            return InputExtensions.TextBoxFor(html, expression);
        }

        public static MvcHtmlString ValidationMessageFor<TModel, TProperty>(this HtmlHelper<TModel> html, Expression<Func<TModel, TProperty>> expression)
        {
            return ValidationExtensions.ValidationMessageFor(html, expression);
        }

        public static MvcHtmlString ValidationSummary(this HtmlHelper html)
        {
            return ValidationExtensions.ValidationSummary(html);
        }

        public static MvcHtmlString Hidden(this HtmlHelper html, string name)
        {
            return InputExtensions.Hidden(html, name);
        }
    }
}

namespace BrareTra.RALNOTEC.Utility
{
    /// <summary>
    /// The MVC form helpers for the precompiled views that import this namespace and not
    /// System.Web.Mvc.Html (the secure settings' Google enable pages). The form carries the
    /// site's anti-forgery token, which the actions it posts to check.
    /// </summary>
    public static class FormHelperImports
    {
        public static MvcForm BeginForm(this HtmlHelper html)
        {
            var form = FormExtensions.BeginForm(html);
            html.ViewContext.Writer.Write(html.AntiForgeryToken());
            return form;
        }

        public static MvcHtmlString LabelFor<TModel, TValue>(this HtmlHelper<TModel> html, Expression<Func<TModel, TValue>> expression, object htmlAttributes)
        {
            return LabelExtensions.LabelFor(html, expression, htmlAttributes);
        }

        public static MvcHtmlString TextBoxFor<TModel, TProperty>(this HtmlHelper<TModel> html, Expression<Func<TModel, TProperty>> expression, object htmlAttributes)
        {
            return InputExtensions.TextBoxFor(html, expression, htmlAttributes);
        }

        public static MvcHtmlString ValidationMessageFor<TModel, TProperty>(this HtmlHelper<TModel> html, Expression<Func<TModel, TProperty>> expression)
        {
            return ValidationExtensions.ValidationMessageFor(html, expression);
        }
    }
}
