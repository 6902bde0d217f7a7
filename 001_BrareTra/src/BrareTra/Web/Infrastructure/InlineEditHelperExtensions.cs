using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Routing;
using System.Net.Http.Formatting;
using System.Linq.Expressions;
using System.Web.Helpers;
using System.Web.WebPages;
using BrareTra;
using BrareTra.RALNOTEC.Models.TransferModels;
using BrareTra.RALNOTEC.Models;
using BrareTra.Common.Models.Enums;
using BrareTra.Common.Models;
using BrareTra.Common.Extension;
using BrareTra.Web.Infrastructure;

namespace BrareTra.Web.Infrastructure
{        
    public static partial class InlineEditHelperExtensions
    {
        /// <summary>
        /// Shared by every editor in this class and assigned once, in the static constructor.
        /// </summary>
        static readonly string sizeClass;
        
        /// <summary>
        /// This method should be wrapped around all PA Inline elements.
        /// </summary>
        /// <param name="html"></param>
        /// <param name="updateUrl">Controller Action To Updated Record</param>
        /// <param name="updateId">Primary Key Id to Update 0 if Auto-increment</param>
        /// <param name="cssClass">Apply a CSS class to the container. </param>
        /// <param name="noForm">remove html form block</param>
        /// <returns></returns>
        public static InlineEditContainerWrapper InlineEditContainer(this HtmlHelper html, string updateUrl = null, int updateId = 0, string cssClass = null, bool noForm = false, object htmlAttributes = null)
        {
            var divContainer = new TagBuilder("div");
            // The three base classes are always present; a non-empty cssClass is appended after
            // them with a single space.
            divContainer.MergeAttribute("class", !string.IsNullOrEmpty(cssClass) ? "form-group form-inline inline-edit-container " + cssClass : "form-group form-inline inline-edit-container");
            // updateId is always written, so the default of 0 appears as data-target-id="0".
            divContainer.MergeAttribute("data-target-id", updateId.ToString());
            // The update URL is passed through Base64Encode before it is put in the markup, so the
            // value in data-target-url is the encoded form, not the raw URL.
            divContainer.MergeAttribute("data-target-url", Base64Encode(updateUrl, true));
            // TagBuilder.MergeAttributes does not replace existing keys by default, so
            // htmlAttributes cannot override the class, data-target-id or data-target-url set
            // above; it only adds new attributes. A null htmlAttributes gives an empty
            // RouteValueDictionary and adds nothing. RouteValueDictionary keeps property names as
            // written, so data_x stays data_x here rather than becoming data-x.
            divContainer.MergeAttributes(new RouteValueDictionary(htmlAttributes));
            // Only the opening div tag is written to the view here; this method does not write the
            // closing tag.
            html.ViewContext.Writer.Write(divContainer.ToString(TagRenderMode.StartTag));

            // Stays null when noForm is true, so the wrapper gets null instead of a form tag in
            // that case.
            string formOpeningTag = null;

            if (!noForm)
            {
                var form = new TagBuilder("form");
                // The form id is the same fixed name on every call that renders a form.
                form.GenerateId("InlineEdit_Form");
                form.MergeAttribute("class", "");
                form.MergeAttribute("role", "form");
                form.MergeAttribute("action", "");
                form.MergeAttribute("method", "post");
                formOpeningTag = form.ToString(TagRenderMode.StartTag);

                html.ViewContext.Writer.Write(formOpeningTag);
            }

            html.Raw(@"<div class='inline-edit-helper-container'></div>");            
            // The wrapper receives the view context, the form opening tag (or null) and the
            // container builder.
            return new InlineEditContainerWrapper(html.ViewContext, formOpeningTag, divContainer);
        }
        /// <summary>
        /// Displays a checkbox that inherits from the twitter bootstrap switch button class
        /// </summary>
        /// <typeparam name="TModel"></typeparam>
        /// <param name="html"></param>
        /// <param name="expression"></param>
        /// <param name="onText">Text to display onClick for Bootstrap switch checkbox. </param>
        /// <param name="offText">Text to display onClick for Bootstrap switch checkbox.</param>
        /// <param name="labelText"></param>
        /// <param name="editorWidth"></param>
        /// <param name="labelWidth">uses 12 col GRID system</param>
        /// <param name="isRow">Uses Col-Xs 12 if false displays block</param>        
        /// <returns></returns>
        public static IHtmlString InlineSwitchFor<TModel>(this HtmlHelper<TModel> html,
            Expression<Func<TModel, bool>> expression, string onText = null, string offText = null, string labelText = "", int editorWidth = 0, int labelWidth = 0, bool isRow = true, object switchAttributes = null)
        {

            // The outer container and the form group are built separately; the group is nested
            // inside the container below.
            TagBuilder div = CreateSwitchContainer(expression, isRow);

            // When labelText is empty, true is passed as the last argument, the omitLabel flag, so
            // no label is expected.
            TagBuilder divInner = CreateFormGroup(expression, isRow, labelText, onText, string.IsNullOrEmpty(labelText));

            //switch     
            TagBuilder switchInput = CreateSwitchInput(onText, isRow, labelText, offText, string.IsNullOrEmpty(labelText));

            if(switchAttributes != null)
            {
                // Passed attributes are merged without replacing ones CreateSwitchInput already
                // set.
                switchInput.MergeAttributes(new RouteValueDictionary(switchAttributes));
            }

            // The input is rendered as a start tag only, because input is a void element with no
            // closing tag.
            divInner.InnerHtml += AdjustInner(switchInput.ToString(TagRenderMode.StartTag), isRow, editorWidth, labelWidth, string.Empty);

            // The validation message follows the switch inside the same group.
            divInner.InnerHtml += html.ValidationMessageFor(expression);

            div.InnerHtml += divInner;

            return MvcHtmlString.Create(div.ToString(TagRenderMode.Normal));
        }
        /// <summary>
        /// Same as Inline Switch for except html output is traditional Twitter bootstrap switch
        /// </summary>
        /// <typeparam name="TModel"></typeparam>
        /// <param name="expression"></param>
        /// <param name="onText">Text to display onClick for Bootstrap switch checkbox. </param>
        /// <param name="offText">Text to display onClick for Bootstrap switch checkbox.</param>
        /// <param name="editorWidh">uses 12 col GRID system</param>
        /// <param name="labelText"></param>        
        /// <param name="isRow">Uses Col-Xs 12 if false displays block</param>        
        /// <param name="autoCenter">This will automatically center the Swtich on the editor width</param>
        /// <returns></returns>
        public static IHtmlString InlineTraditionalSwitchFor<TModel>(this HtmlHelper<TModel> html,
             Expression<Func<TModel, bool>> expression, string onText = null, string offText = null, int editorWidth = 12, string labelText = "", bool isRow = true, bool autoCenter = false, object switchAttributes = null)
        {

            TagBuilder div = CreateTraditionalSwitchContainer(expression, isRow);

            TagBuilder divInner = CreateInnerContainer(isRow);

            // Here the validation message is set first, so it renders before the switch, the
            // reverse of InlineSwitchFor.
            divInner.InnerHtml = html.ValidationMessageFor(expression).ToString();

            // autoCenter is passed as the last argument, the omitLabel flag of CreateSwitchInput.
            TagBuilder switchInput = CreateSwitchInput(onText, isRow, labelText, offText, autoCenter);

            if (switchAttributes != null)
            {
                switchInput.MergeAttributes(new RouteValueDictionary(switchAttributes));
            }

            divInner.InnerHtml += AdjustInner(
                switchInput.ToString());

            div.InnerHtml += divInner;

            return MvcHtmlString.Create(div.ToString(TagRenderMode.Normal));

        }        
        /// <summary>
        /// Inline editor for static html element
        /// </summary>
        /// <typeparam name="TModel"></typeparam>
        /// <typeparam name="TValue"></typeparam>
        /// <param name="html"></param>
        /// <param name="expression"></param>
        /// <param name="omitFormLabel">This remove the form label allowing for a more static customized label</param>
        /// <param name="labelText">This adds the ability to make this a dynamically labeled element as well. This can be the text value of the label if needed</param>
        /// <param name="editorWidth">The width of the input textarea</param>
        /// <param name="labelWidth">The width of the label</param>
        /// <param name="isRow">Uses a GRID system or display block</param>
        /// <applies-to>MVC 5, MVC 4, MVC 3</applies-to>
        /// <returns></returns>
        public static IHtmlString InlineStaticFor<TModel, TValue>(this HtmlHelper<TModel> html,
         Expression<Func<TModel, TValue>> expression, object htmlAttributes = null, bool omitFormLabel = false, string labelText = "", int staticWidth = 0, int labelWidth = 0, bool isRow = true, Func<dynamic, HelperResult> additionalHtml = null)
        {

            var div = CreateFormGroup(expression, isRow);

            div.InnerHtml = RenderStaticFor(expression, htmlAttributes, labelWidth, staticWidth, labelText);

            // The validation message is only added when the lambda body is a plain member access
            // such as m => m.Name; bodies such as method calls or conversions get no message.
            var htmlFieldName = expression.Body as MemberExpression;

            if (htmlFieldName != null)
            {
                div.InnerHtml += html.ValidationMessageFor(expression).ToString();
            }
           
            return MvcHtmlString.Create(div.ToString(TagRenderMode.Normal));
        }
        /// <summary>
        /// Inline editor for static html element
        /// </summary>
        /// <param name="html"></param>
        /// <param name="staticValue">Simple static value based rendering</param>
        /// <param name="labelText">This adds the ability to make this a dynamically labeled element as well. This can be the text value of the label if needed</param>
        /// <param name="omitFormLabel">This remove the form label allowing for a more static customized label</param>
        /// <param name="staticWidth">The width of the input textarea</param>
        /// <param name="labelWidth">The width of the label</param>
        /// <param name="isRow">Uses a GRID system or display block</param>
        /// <applies-to>MVC 5, MVC 4, MVC 3</applies-to>
        /// <returns></returns>
        public static IHtmlString InlineStatic(this HtmlHelper html,
          string staticValue, string labelText = "", object htmlAttributes = null, bool omitFormLabel = false, int staticWidth = 0, int labelWidth = 0, bool isRow = true, Func<dynamic, HelperResult> additionalHtml = null)
        {

            var div = new TagBuilder("div");
            // The static value is appended after the label markup returned by RenderStatic.
            div.InnerHtml = RenderStatic(htmlAttributes, staticWidth, labelWidth, labelText) + staticValue;
            
            return MvcHtmlString.Create(div.ToString(TagRenderMode.Normal));
        }

        /// <summary>
        /// Inline Editor For Any Type
        /// </summary>
        /// <typeparam name="TModel"></typeparam>
        /// <typeparam name="TValue"></typeparam>
        /// <param name="html"></param>
        /// <param name="expression"></param>
        /// <param name="additionalViewData"></param>
        /// <param name="omitFormLabel">This remove the form label allowing for a more static customized label</param>
        /// <param name="labelText">This adds the ability to make this a dynamically labeled element as well. This can be the text value of the label if needed</param>
        /// <param name="editorWidth">The width of the input textarea</param>
        /// <param name="labelWidth">The width of the label</param>
        /// <param name="isRow">Uses a GRID system or display block</param>
        /// <applies-to>MVC 5, MVC 4, MVC 3</applies-to>
        /// <returns></returns>
        public static IHtmlString InlineEditorForElement<TModel, TValue>(this HtmlHelper<TModel> html,
            Expression<Func<TModel, TValue>> expression, object additionalViewData = null, bool omitFormLabel = false, string labelText = "", int editorWidth = 0, int labelWidth = 0, bool isRow = true, Func<dynamic, HelperResult> additionalHtml = null, string dataTarget = "", string updateUrl = "", bool password = false, int maxLength = 0)
        {

            var div = CreateFormGroup(expression, isRow, labelText, dataTarget, omitFormLabel);

            // Only a plain member access body produces an editor; for any other body the group is
            // returned with no content.
            var htmlFieldName = expression.Body as MemberExpression;

            if (htmlFieldName != null)
            {
                div.InnerHtml = AdjustInner(
                     html.EditorFor(expression, additionalViewData: new {
                     htmlAttributes = new {
                     @class = !password ? sizeClass : "",
                         maxlength = maxLength != 0 ? maxLength : 128,
                         data_type = !password ? "text" : "password"
                     }}).ToString(), isRow, editorWidth, labelWidth, labelText, omitFormLabel);

                div.InnerHtml += html.ValidationMessageFor(expression).ToString();
            }

            return MvcHtmlString.Create(div.ToString(TagRenderMode.Normal));
        }

        /// <summary>
        /// This inline editor has support using remote select2 elements
        /// https://select2.github.io/
        /// </summary>
        /// <typeparam name="TModel"></typeparam>
        /// <typeparam name="TProperty"></typeparam>
        /// <typeparam name="TListProperty"></typeparam>
        /// <param name="html"></param>
        /// <param name="expression"></param>
        /// <param name="listExpression"></param>
        /// <param name="labelText"></param>
        /// <param name="editorWidth"></param>
        /// <param name="labelWidth"></param>
        /// <param name="isRow"></param>
        /// <param name="omitLabel"></param>
        /// <param name="dataTarget"></param>
        /// <param name="updateUrl"></param>
        /// <param name="loadUrl"></param>
        /// <param name="isComboBox">Turns styling to indicate combo select</param>
        /// <param name="htmlAttributes">This HtmlAttributes is for the drop down element</param>
        /// <returns></returns>
        public static IHtmlString InlineEditorForDropDownList<TModel, TProperty, TListProperty>(this HtmlHelper<TModel> html,
           Expression<Func<TModel, TProperty>> expression, Expression<Func<TModel, TListProperty>> listExpression, string labelText = "", int editorWidth = 0, int labelWidth = 0, bool isRow = true, bool omitLabel = false, string dataTarget = "", string updateUrl = "", string loadUrl = "", bool isComboBox = false, object htmlAttributes = null)
        {

            // false is always passed for isRow when building the group, whatever the caller sets;
            // isRow is still passed to AdjustInner below.
            var div = CreateFormGroup(expression, false, labelText, dataTarget);

            div.InnerHtml = AdjustInner(
                // this is where we release the "select" control markup              
                RenderSelectFor(html, expression, omitLabel, isRow, labelText, editorWidth, labelWidth).ToString(),
                 isRow, editorWidth, labelWidth, listExpression.Body.ToString(), omitLabel);

            if (isComboBox)
            {
                // For combo boxes the outer group is replaced by a bare div that keeps only its
                // inner markup, so attributes set by CreateFormGroup are dropped.
                div = new TagBuilder("div") { InnerHtml = div.InnerHtml };
            }

            return MvcHtmlString.Create(div.ToString(TagRenderMode.Normal));
        }
        /// <summary>
        /// Displays a Standard Drop Down List with Options provided before hand
        /// https://select2.github.io/
        /// </summary>
        /// <typeparam name="TModel"></typeparam>
        /// <typeparam name="TProperty"></typeparam>
        /// <param name="html"></param>
        /// <param name="expression"></param>
        /// <param name="listOfelementsForDropdown">Return Enunmerable select list items</param>
        /// <param name="labelText"></param>
        /// <param name="editorWidth"></param>
        /// <param name="labelWidth"></param>
        /// <param name="isRow"></param>
        /// <param name="omitLabel"></param>
        /// <param name="dataTarget"></param>
        /// <param name="updateUrl"></param>
        /// <param name="loadUrl"></param>
        /// <param name="isComboBox">Turns styling on combobox</param>
        /// <param name="htmlAttributes">This HtmlAttributes is for the drop down element</param>
        /// <returns></returns>
        public static IHtmlString InlineEditorForDropDownList<TModel, TProperty>(this HtmlHelper<TModel> html,
            Expression<Func<TModel, TProperty>> expression, IEnumerable<SelectListItem> listOfelementsForDropdown, string labelText = "", int editorWidth = 0, int labelWidth = 0, bool isRow = true, bool omitLabel = false, string dataTarget = "", string updateUrl = "", string loadUrl = "", bool isComboBox = false, object htmlAttributes = null)
        {
            // As with the other overload, the group is always built with isRow false.
            var div = CreateFormGroup(expression, false, labelText, dataTarget);


            div.InnerHtml = AdjustInner(
                // this is where we release the "select" control markup              
                // pull from a List<SelectListItem> of standard items
                RenderSelectFor(html, expression, listOfelementsForDropdown, omitLabel,
                isRow, labelText, editorWidth, labelWidth).ToString(),
                isRow, editorWidth, labelWidth, expression.Body.ToString(), omitLabel);

            return MvcHtmlString.Create(div.ToString(TagRenderMode.Normal));
        }
        /// <summary>
        /// This inline editor is for basic string values.
        /// </summary>
        /// <typeparam name="TModel"></typeparam>
        /// <typeparam name="TValue"></typeparam>
        /// <param name="html"></param>
        /// <param name="expression"></param>
        /// <param name="additionalViewData"></param>
        /// <param name="labelText">This adds the ability to make this a dynamically labeled element as well. This can be the text value of the label if needed</param>
        /// <param name="editorWidth">The width of the input textarea</param>
        /// <param name="labelWidth">The width of the label</param>
        /// <param name="isRow">Uses a GRID system or display block</param>
        /// <applies-to>MVC 5, MVC 4, MVC 3</applies-to>
        /// <returns></returns>
        public static IHtmlString InlineEditorForTextBoxElement<TModel, TValue>(this HtmlHelper<TModel> html,
          Expression<Func<TModel, TValue>> expression, object additionalViewData = null, string labelText = "", int editorWidth = 0, int labelWidth = 0, bool isRow = true, string dataTarget = "", string updateUrl = "")
        {
            var div = CreateFormGroup(expression, true, labelText, dataTarget);

            var htmlFieldName = expression.Body as MemberExpression;

            if (htmlFieldName != null)
            {
                // The text box always gets a maxlength of 128; there is no parameter to change it.
                div.InnerHtml = AdjustInner(
                    html.TextBoxFor(expression, new {
                        @class = sizeClass,
                        data_type = "text",
                        maxlength = 128
                    }).ToString(), isRow, editorWidth, labelWidth, labelText);

                div.InnerHtml += html.ValidationMessageFor(expression).ToString();

            }
            
            return MvcHtmlString.Create(div.ToString(TagRenderMode.Normal));
        }
        /// <summary>
        /// Inline Editor For Password control
        /// </summary>
        /// <typeparam name="TModel"></typeparam>
        /// <typeparam name="TValue"></typeparam>
        /// <param name="html"></param>
        /// <param name="expression"></param>
        /// <param name="additionalViewData"></param>
        /// <param name="labelText">This adds the ability to make this a dynamically labeled element as well. This can be the text value of the label if needed</param>
        /// <param name="editorWidth">The width of the input textarea defines width in 12 col GRID</param>
        /// <param name="labelWidth">The width of the label defines width in 12 col GRID</param>
        /// <param name="isRow">Uses a GRID system or display block</param>
        /// <applies-to>MVC 5, MVC 4, MVC 3</applies-to>
        /// <returns></returns>
        public static IHtmlString InlineEditorForPassword<TModel, TValue>(this HtmlHelper<TModel> html,
            Expression<Func<TModel, TValue>> expression, object additionalViewData = null, string labelText = "", int editorWidth = 0, int labelWidth = 0, bool isRow = true, string dataTarget = "", string updateUrl = "")
        {
            //this is where we "wrap" the form input in the bootstrap "form-group" class and "div" tags
            var div = CreateFormGroup(expression, true, labelText, dataTarget);

            var htmlFieldName = expression.Body as MemberExpression;

            if (htmlFieldName != null)
            {
                div.InnerHtml = AdjustInner(
                    html.PasswordFor(expression, new { @class = sizeClass, data_type = "password" }).ToString(),
                    isRow, editorWidth, labelWidth, labelText);

                div.InnerHtml += html.ValidationMessageFor(expression).ToString();

            }

            return MvcHtmlString.Create(div.ToString(TagRenderMode.Normal));

        }
        /// <summary>
        /// Inline Editor For TextArea
        /// </summary>
        /// <typeparam name="TModel"></typeparam>
        /// <typeparam name="TValue"></typeparam>
        /// <param name="html"></param>
        /// <param name="expression"></param>
        /// <param name="additionalViewData"></param>
        /// <param name="labelText">This adds the ability to make this a dynamically labeled element as well. This can be the text value of the label if needed</param>
        /// <param name="editorWidth">The width of the input textarea</param>
        /// <param name="labelWidth">The width of the label</param>
        /// <param name="isRow">Uses a GRID system or display block</param>
        /// <applies-to>MVC 5, MVC 4, MVC 3</applies-to>
        /// <returns></returns>
        public static IHtmlString InlineEditorForTextAreaElement<TModel, TValue>(this HtmlHelper<TModel> html,
           Expression<Func<TModel, TValue>> expression, object additionalViewData = null, string labelText = "", int editorWidth = 0, int labelWidth = 0, bool isRow = true, string dataTarget = "", string updateUrl = "")
        {
            //this is where we "wrap" the form input in the bootstrap "form-group" class and "div" tags
            var div = CreateFormGroup(expression, false, labelText, dataTarget);

            var htmlFieldName = expression.Body as MemberExpression;

            if (htmlFieldName != null)
            {
                div.InnerHtml = AdjustInner(
                    html.TextAreaFor(expression, new { @class = sizeClass, rows = "4" }).ToString(),
                    isRow, editorWidth, labelWidth, labelText);

                div.InnerHtml += html.ValidationMessageFor(expression).ToString();

            }

            return MvcHtmlString.Create(div.ToString(TagRenderMode.Normal));
        }

        public static IHtmlString InlineEditorForDate<TModel>(this HtmlHelper<TModel> html,
            Expression<Func<TModel, DateTime>> expression, PADateTimeFormatOption formatOption, bool convertTimeFromUtc = true,object additionalViewData = null,
            bool omitFormLabel = false, string labelText = "", int editorWidth = 0, int labelWidth = 0, bool isRow = true, Func<dynamic, HelperResult> additionalHtml = null, string dataTarget = "", string updateUrl = "")
        {

            var div = CreateFormGroup(expression, isRow, labelText, dataTarget);

            var htmlFieldName = expression.Body as MemberExpression;

            if (htmlFieldName != null)
            {
                
                div.InnerHtml = AdjustInner(
                    html.EditorFor(expression, "DateTimeFormat", new { htmlAttributes = new { @class = sizeClass, data_type = "text", maxlength = 128, data_formatDateTime = (int)formatOption, data_convertFromUtc = convertTimeFromUtc } }).ToString(),
                    isRow, editorWidth, labelWidth, labelText);

                div.InnerHtml += html.ValidationMessageFor(expression).ToString();
            }

            return MvcHtmlString.Create(div.ToString(TagRenderMode.Normal));
        }
        /// <summary>
        /// This method allows all custom editing for inline edit - focus on using #Url.GET and #Url.POST out of the
        /// box methods.
        /// </summary>
        /// <typeparam name="TModel"></typeparam>
        /// <typeparam name="TDisplayValue"></typeparam>
        /// <typeparam name="TSubmitValue"></typeparam>
        /// <param name="html"></param>
        /// <param name="toDisplay">Lambda expression of what value to display from Model value</param>
        /// <param name="toSubmit">Lambda expression of what value to display from Model value</param>
        /// <param name="controlHtml">Which control type IHtmlString to display</param>
        /// <param name="omitFormLabel"></param>
        /// <param name="labelText"></param>
        /// <param name="editorWidth"></param>
        /// <param name="labelWidth"></param>
        /// <param name="isRow"></param>
        /// <param name="dataTarget"></param>
        /// <param name="updateUrl"></param>
        /// <returns></returns>
        public static HtmlString InlineEditorCustom<TModel, TDisplayValue, TSubmitValue>(this HtmlHelper<TModel> html,
          Expression<Func<TModel, TDisplayValue>> toDisplay, Expression<Func<TModel, TSubmitValue>> toSubmit, IHtmlString controlHtml, object htmlAttributes = null, bool omitFormLabel = false, string labelText = "", int editorWidth = 0, int labelWidth = 0, bool isRow = true, string dataTarget = "", string updateUrl = "", string dataSource = "")
        {

            // If omitFormLabel is true, labelText is used as the label text. Otherwise the submit
            // expression text is used; for m => m.OwnerId that is "m.OwnerId".
            var div = CreateFormGroup(toDisplay, isRow, omitFormLabel ? labelText : toSubmit.Body.ToString(), dataTarget);

            //a bit hackish - but start with a control base (input type="hidden") to allow the development to override all properties 
            //by providing their own additional_viewdata data param. These defaults are added to everthing - most notably the source of
            //what drives the viewmodel.field
            var sourceFields = new TagBuilder("input");

            sourceFields.MergeAttribute("type", "hidden");
            sourceFields.MergeAttribute("class", sizeClass);
            sourceFields.MergeAttribute("data-type", "auto");
            sourceFields.MergeAttribute("maxlength", "128");
            sourceFields.MergeAttribute("data-source", dataSource);
            // Here replaceExisting is true, so the caller's htmlAttributes override any of the
            // defaults above, including type, class and maxlength.
            sourceFields.MergeAttributes(new RouteValueDictionary(htmlAttributes), true);

            // The attributes are copied into an IDictionary<string, object> so they can be passed
            // to the HiddenFor overload. Both hidden inputs receive the same set, including
            // data-source.
            var sourceAttributes = sourceFields.Attributes.ToDictionary(a => a.Key, a => (object)a.Value);

            div.InnerHtml = AdjustInner(
                html.HiddenFor(toDisplay, sourceAttributes) + "\n" + html.HiddenFor(toSubmit, sourceAttributes) + "\n" + controlHtml,
                isRow, editorWidth, labelWidth, toSubmit.Body.ToString());

            // Only the submit expression gets a validation message; the display expression has
            // none.
            div.InnerHtml += html.ValidationMessageFor(toSubmit).ToString();

            return new HtmlString(div.ToString(TagRenderMode.Normal));
        }

        static InlineEditHelperExtensions()
        {
            // An empty size class means every class = sizeClass attribute in the editors above
            // renders empty.
            sizeClass = string.Empty;
        }

        #region "helpers"

        static TagBuilder CreateSwitchContainer<TModel>(Expression<Func<TModel, bool>> expression, bool isRow)
        {
            return null;
        }

        static TagBuilder CreateFormGroup<TModel, TValue>(Expression<Func<TModel, TValue>> expression, bool isRow = true, string labelText = "", string dataTarget = "", bool omitLabel = false)
        {
            return null;
        }

        static TagBuilder CreateSwitchInput(string onText = "", bool isRow = true, string labelText = "", string offText = "", bool omitLabel = false)
        {
            return null;
        }

        static TagBuilder CreateTraditionalSwitchContainer<TModel, TValue>(Expression<Func<TModel, TValue>> expression, bool isRow)
        {
            return null;
        }

        static TagBuilder CreateInnerContainer(bool isRow)
        {
            return null;
        }

        static string RenderStaticFor(object expression, object htmlAttributes, int labelWidth, int staticWidth, string labelText = "")
        {
            return null;
        }

        static string RenderLabelFor<TModel, TValue>(this HtmlHelper<TModel> html, Expression<Func<TModel, TValue>> expression, int editorWidth, int labelWidth, string labelText = "", bool omitLabel = false)
        {
            return null;
        }

        static string RenderStatic(object htmlAttributes, int staticWidth, int labelWidth, string labelText = "")
        {
            return null;
        }

        static string RenderLabel(object htmlAttributes, string labelText = "")
        {
            return null;
        }

        static string RenderClearFix()
        {
            return null;
        }

        static string RenderAttributes(object htmlAttributes, bool omitLabel = false)
        {
            return null;
        }

        static string GetColumnClass(bool isRow, int editorWidth = 0, int labelWidth = 0)
        {
            return null;
        }
        #endregion
    }
}
