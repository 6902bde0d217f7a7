/*
 * Customizes MVC model binding in two ways. A route value named ModelType can change the type the
 * model is bound as, and properties declared as object receive a DateTime when their posted text
 * parses as a date. BindModel replaces the binding context's metadata before handing off to the
 * default binder, which then calls GetPropertyValue for each property. GetDateTime does the
 * parsing with a format provider built from the controller context.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Web.Routing;
using System.Reflection;
using System.Globalization;


using BrareTra.RALNOTEC.Logging;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;

namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// Derives from DefaultModelBinder, so anything not overridden here follows the standard MVC
    /// binding rules.
    /// </summary>
    public class PAModelBinder : DefaultModelBinder
    {
        // Binds the model; when the route supplies a "ModelType" value, the model metadata
        // is switched to that type before binding, e.g. for derived ScheduledReportViewModel types.
        public override object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            // SET MODEL TYPE FROM THE ROUTE WHEN GIVEN
            ModelBindingContext mbc = bindingContext;
            // Without a ModelType route value, binding uses the type declared by the action
            // parameter.
            if (controllerContext.RouteData.Values.ContainsKey("ModelType"))
            {
                object mt = controllerContext.RouteData.Values["ModelType"];
                // A string is resolved with Type.GetType and throwOnError set to true, so an
                // unknown type name throws instead of binding as null; any other value must
                // already be a Type, or the cast throws.
                if (mt is string)
                {
                    // CREATE TYPE FROM "ASSEMBLY TYPE"
                    mbc.ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(
                        delegate { return mbc.Model; }, Type.GetType((string)mt, true));
                }
                else
                {
                    // CREATE TYPE FROM TYPE OBJECT
                    mbc.ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(
                        delegate { return mbc.Model; }, (Type)mt);
                }
            }

            // BIND THE PROPERTIES OF THE MODEL
            return base.BindModel(controllerContext, mbc);
        }

        protected override void OnModelUpdated(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            base.OnModelUpdated(controllerContext, bindingContext);
        }

        // GET INCOMING VALUE AND SAVE VALUE TO PROPERTY
        protected override object GetPropertyValue(ControllerContext controllerContext,
            ModelBindingContext bindingContext, PropertyDescriptor propertyDescriptor, IModelBinder propertyBinder)
        {
            // 1.  GET THE INCOMING VALUE
            object oldValue = base.GetPropertyValue(controllerContext, bindingContext, propertyDescriptor, propertyBinder);

            // 2.  IF THE INCOMING VALUE WERE A DATETIME STRING
            DateTime result;
            // Only properties declared as object are converted, and only when the incoming value's
            // runtime type is exactly string. The text is trimmed and parsed with AssumeLocal, so
            // text without a zone is read as local time; strongly typed properties keep the
            // default binder's value.
            if (propertyDescriptor.PropertyType == typeof(object) && GetDateTime(oldValue, controllerContext, out result))
            {
                // VALUE CONVERTED TO DATETIME: THIS CONTEXT'S METADATA IS THE PROPERTY'S OWN, SO THE BINDER SETS IT ON THE MODEL
                return result;
            }

            // VALUE WAS NOT A DATETIME, SAVE THE INCOMING VALUE
            return oldValue;
        }

        // IF RETURN STRING WAS A DATETIME SAVE CONVERTED VALUE
        bool GetDateTime(object originalValue, ControllerContext controllerContext, out DateTime result)
        {
            // IS THE ORIGINAL VALUE A STRING?
            if (originalValue != null && originalValue.GetType() == typeof(string))
            {
                // TRY CONVERTING THE VALUE TO A DATETIME
                if (DateTime.TryParse(((string)originalValue).Trim(), new PAProvideDateTime(controllerContext), DateTimeStyles.AssumeLocal, out result))
                {
                    // CONVERSION SUCEEDED, RETURN TRUE AND THE CONVERTED DATETIME; MODEL.PROPERTY IS TO BE SET TO DATETIME VALUE
                    return true;
                }
            }

            // NO CONVERSION SUCCEEDED, RETURN FALSE; MODEL.PROPERTY IS TO BE SET TO STRING VALUE
            result = DateTime.MinValue;           // DEFAULT VALUE NOT USED, BUT MAKE COMPILER HAPPY
            // Null, non-string and unparsable values all end here, and the caller keeps the
            // original incoming value.
            return false;
        }
    }
}
