using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.UserImportExport;

namespace BrareTra.RALNOTEC.Web
{
    /// <summary>What a page's button does: its look and the script action it starts.</summary>
    public enum ButtonType
    {
        Action,
        Cancel,
        Next,
        Preview,
        Validate,
        RunNow,
        Stop,
        PullNow,
        ReportLink,
        ReportStaticLink,
        Delete,
        Clone,
        IniClone,
        LoadTemplate,
        SaveTemplate,
        IniExport,
        ViewHistory
    }

    /// <summary>
    /// The buttons, panels and fields of the import/export, settings and task pages.
    /// </summary>
    public static class PageButtonHelpers
    {
        /// <summary>
        /// A button named name of the given type (its data-action the page's script reads), disabled
        /// when asked; jsToHandleSuccess is the script run when the action succeeds.
        /// </summary>
        public static IHtmlString Button(this HtmlHelper html, string name, ButtonType type, bool disabled = false, object htmlAttributes = null, object jsToHandleSuccess = null)
        {
            var button = new TagBuilder("button");
            button.MergeAttributes(htmlAttributes as IDictionary<string, object> ?? HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes));
            button.MergeAttribute("type", type == ButtonType.Action ? "submit" : "button");
            button.MergeAttribute("name", name);
            button.MergeAttribute("data-action", type.ToString());
            button.AddCssClass(type == ButtonType.Action || type == ButtonType.Next ? "btn btn-primary" : "btn btn-default");
            if (disabled)
                button.MergeAttribute("disabled", "disabled");
            if (jsToHandleSuccess != null)
                button.MergeAttribute("data-success", jsToHandleSuccess.ToString());
            button.SetInnerText(name);
            return new HtmlString(button.ToString());
        }

        /// <summary>An icon button whose name shows as its tooltip.</summary>
        public static IHtmlString ButtonToolTip(this HtmlHelper html, string name, ButtonType type)
        {
            return html.Button(name, type, htmlAttributes: new Dictionary<string, object> { { "title", name }, { "class", "btn-icon" } });
        }

        /// <summary>The given buttons side by side in one group.</summary>
        public static IHtmlString ButtonContainer(this HtmlHelper html, params IHtmlString[] buttons)
        {
            return new HtmlString("<div class=\"btn-group\">" + string.Concat(buttons.Select(b => b.ToHtmlString())) + "</div>");
        }

        /// <summary>A panel; its body follows until the using block ends.</summary>
        public static IDisposable BeginPanel(this HtmlHelper html, string cssClass)
        {
            return new ClosingTag(html, "<div class=\"panel " + cssClass + "\"><div class=\"panel-body\">", "</div></div>");
        }

        /// <summary>The footer of a panel (its buttons), until the using block ends.</summary>
        public static IDisposable BeginPanelFooter(this HtmlHelper html)
        {
            return new ClosingTag(html, "<div class=\"panel-footer\">", "</div>");
        }

        /// <summary>The partial view of a user exporter's settings (Exporters/ZalnoBexSettings, …Edit to edit them).</summary>
        public static string GetPAUserExportSettingsPartialViewName(this HtmlHelper html, PAUserExporterTypes exporterType, bool edit)
        {
            return "Exporters/" + exporterType + "Settings" + (edit ? "Edit" : string.Empty);
        }

        /// <summary>The destinations an export can deliver to, the given one selected.</summary>
        public static IHtmlString DestinationSelectList(this HtmlHelper html, PAExportDestinationType selected)
        {
            var items = Enum.GetValues(typeof(PAExportDestinationType)).Cast<PAExportDestinationType>()
                .Select(d => new SelectListItem { Text = d.ToString(), Value = d.ToString(), Selected = d == selected });
            return html.DropDownList("DestinationType", items, new { @class = "form-control" });
        }

        /// <summary>A check box of the model and its label after it.</summary>
        public static IHtmlString CheckBoxAndLabelFor<TModel>(this HtmlHelper<TModel> html, Expression<Func<TModel, bool>> expression)
        {
            return new HtmlString(html.CheckBoxFor(expression).ToHtmlString() + " " + html.LabelFor(expression).ToHtmlString());
        }

        /// <summary>The script that tells the page's grid scripts that the model's page is ready.</summary>
        public static IHtmlString GridReadyEventHandler<TModel>(this HtmlHelper html)
        {
            return new HtmlString("<script type=\"text/javascript\">$(function () { $(document).trigger('gridReady', ['" + typeof(TModel).Name + "']); });</script>");
        }

        /// <summary>A task's state as a label, in a span unless addSpan is false.</summary>
        public static IHtmlString TaskStateLabel(this HtmlHelper html, PATaskState state, bool addSpan = true)
        {
            var text = html.Encode(state.ToString());
            return new HtmlString(addSpan ? "<span class=\"label task-state-" + text.ToLowerInvariant() + "\">" + text + "</span>" : text);
        }

        /// <summary>A partial view of the model.</summary>
        public static IHtmlString PARenderPartial(this HtmlHelper html, string partialViewName, object model)
        {
            return html.Partial(partialViewName, model);
        }

        /// <summary>The text of a term, as a page writes it (Html.Translate).</summary>
        public static IHtmlString Translate<TTerms>(this WebViewPage page, Expression<Func<TTerms, object>> term)
        {
            return page.Html.Translate(term);
        }

        /// <summary>The text of a term: the text the member holds, else its name with spaces before its capitals.</summary>
        public static IHtmlString Translate<TTerms>(this HtmlHelper html, Expression<Func<TTerms, object>> term)
        {
            if (term.Compile()(Activator.CreateInstance<TTerms>()) is string held)
                return new HtmlString(html.Encode(held));
            var body = term.Body is UnaryExpression unary ? unary.Operand : term.Body;
            var name = ((MemberExpression)body).Member.Name;
            var text = new StringBuilder();
            foreach (var c in name)
            {
                if (char.IsUpper(c) && text.Length > 0 && !char.IsUpper(text[text.Length - 1]))
                    text.Append(' ');
                text.Append(c);
            }
            return new HtmlString(html.Encode(text.ToString()));
        }

        /// <summary>A hidden field that posts the form back when the member's value is set by the page's script.</summary>
        public static IHtmlString PostbackTrigger<TModel, TValue>(this HtmlHelper<TModel> html, Expression<Func<TModel, TValue>> expression)
        {
            return html.HiddenFor(expression, new { data_postback = "true" });
        }
    }

    /// <summary>A date and a time as the task lists write them, in the page's culture.</summary>
    public static class PageDateTimeExtensions
    {
        /// <summary>The date with the month abbreviated (13 Dec 2026).</summary>
        public static string GetBrareTraDateTimeAbbreviated(this DateTime value)
        {
            return value.ToString("d MMM yyyy");
        }

        /// <summary>The time of day, short (the culture's "t" pattern).</summary>
        public static string GetBrareTraFormattedTime(this DateTime value)
        {
            return value.ToString("t");
        }
    }

    /// <summary>Writes an opening tag now and its closing tag when disposed (the end of a using block).</summary>
    internal class ClosingTag : IDisposable
    {
        private readonly HtmlHelper _html;
        private readonly string _close;

        public ClosingTag(HtmlHelper html, string open, string close)
        {
            _html = html;
            _close = close;
            html.ViewContext.Writer.Write(open);
        }

        public void Dispose()
        {
            _html.ViewContext.Writer.Write(_close);
        }
    }
}
