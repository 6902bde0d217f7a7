/*
 * Reads and writes a property reached by a dotted path from an object, converting between strings
 * and the property's type. GetPropInfo walks the path, moves its ref owner argument to the object
 * holding the last property, and returns that property's PropertyInfo. SetProperty,
 * GetPropertyString and GetProperty then read or write through that owner. These three catch every
 * exception, write its message to debug output, and return false, an empty string or the caller's
 * nullValue. GetPropertyName passes its expression to the generic PropertyHelper<TModel>.
 */
using System;
using System.Linq;
using PA.DAL;
using System.Reflection;
using System.Linq.Expressions;

namespace BrareTra.Web.Infrastructure
{
    public abstract class PropertyHelper
    {

        public static bool SetProperty(string propertyNameToUpdate, object targetObject, string newValue, bool convertUnderscore = true, BrareTra.RALNOTEC.Models.DateTimePreference datePrefs = null) {
            
            try
            {
                // GetPropInfo replaces this local with the object that owns the final property,
                // and the write goes to that owner.
                object targetPropertyOwner = targetObject;
                PropertyInfo pi = PropertyHelper.GetPropInfo(propertyNameToUpdate, ref targetPropertyOwner, convertUnderscore);
                if (pi == null)
                    return false;

                // Nullable<T> is unwrapped so that DateTime? and DateTime both take the date
                // branch, and conversions target the underlying type.
                Type propType = Nullable.GetUnderlyingType(pi.PropertyType) ?? pi.PropertyType;
                switch (propType.Name.ToLower())
                {
                    case "datetime":
                        // Null or empty text clears the date by passing null.
                        if (newValue == null || newValue.ToString() == string.Empty)
                        {
                            pi.SetValue(targetPropertyOwner, null, null);
                        }
                        else
                        {
                            // If ParseDate returns null, a DateTime? property is set to null, but
                            // a plain DateTime is set to DateTime.MinValue.
                            DateTime? newDate = PA.General.DateTimeHelper.ParseDate(newValue, datePrefs);
                            if (pi.PropertyType.ToString().Contains("Nullable") || pi.PropertyType.Name.ToLower().Contains("nullable"))
                                pi.SetValue(targetPropertyOwner,
                                    (newDate == null ? (DateTime?)null : newDate.Value),
                                    null);
                            else
                                pi.SetValue(targetPropertyOwner,
                                    (newDate == null ? DateTime.MinValue : newDate.Value),
                                    null);
                        }
                        break;

                    default:
                        object changeValue = newValue;
                        // Only string properties keep the text as given. Every other type goes
                        // through Convert.ChangeType, which throws for enum targets or for text
                        // such as "abc" converted to int, and the catch then returns false.
                        if (string.Compare(pi.PropertyType.Name, "string", true) != 0)
                        {
                            // Empty input converts as "0", so clearing a numeric field stores
                            // zero. A Nullable target converts to its underlying type.
                            changeValue = Convert.ChangeType((newValue == null || newValue == string.Empty ? "0" : newValue), propType);
                        }
                        // A null newValue is written as null, and the "0" conversion above is
                        // discarded.
                        pi.SetValue(targetPropertyOwner, (newValue == null ? null : changeValue), null);
                        break;
                }
                
                return true;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Write(ex.Message);
                return false;
            }

        }
        public static string GetPropertyString(string propertyNameToGet, object targetObject, bool convertUnderscore = true, BrareTra.RALNOTEC.Models.DateTimePreference datePrefs = null) {
            try
            {
                object targetPropertyOwner = targetObject;
                PropertyInfo pi = PropertyHelper.GetPropInfo(propertyNameToGet, ref targetPropertyOwner, convertUnderscore);
                if (pi == null)
                    return string.Empty;

                // The value is read from the nested owner that GetPropInfo left in
                // targetPropertyOwner, not from targetObject itself.
                var propVal = pi.GetValue(targetPropertyOwner);
                if (propVal == null)
                    return string.Empty;

                Type propType = Nullable.GetUnderlyingType(pi.PropertyType) ?? pi.PropertyType;
                switch (propType.Name.ToLower())
                {
                    case "datetime":
                        // Dates are reformatted with the monthdayyearslash option. datePrefs is
                        // cast to the preference type that ReformatDate takes.
                        return Convert.ToString(PA.General.DateTimeHelper.ReformatDate(Convert.ToDateTime(propVal), BrareTra.RALNOTEC.Models.PADateTimeFormatOption.monthdayyearslash, (PA7.Models.DateTimePreference)datePrefs));

                    default:
                        return Convert.ToString(propVal);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Write(ex.Message);
                return string.Empty;
            }
        }
        public static T GetProperty<T>(string propertyNameToGet, object targetObject, T nullValue, bool convertUnderscore = true) {
            try
            {
                object targetPropertyOwner = targetObject;
                PropertyInfo pi = PropertyHelper.GetPropInfo(propertyNameToGet, ref targetPropertyOwner, convertUnderscore);
                if (pi == null)
                    return nullValue;

                var propVal = pi.GetValue(targetPropertyOwner);
                if (propVal == null)
                    return nullValue;

                // A failed conversion, such as the string "abc" to int, ends in the catch and
                // returns nullValue.
                return (T)Convert.ChangeType(propVal, typeof(T));

            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Write(ex.Message);
                return nullValue;
            }
        }
        public static PropertyInfo GetPropInfo(string propertyNameToGet, ref object propertyObject, bool convertUnderscore = true)
        {
            // The callers treat a null result as a missing property.
            if (propertyNameToGet == null)
                return null;

            Type propertyPathResult = propertyObject.GetType();

            // With conversion on, "Address_City" becomes "Address.City", so every underscore acts
            // as a path separator.
            if (convertUnderscore)
                propertyNameToGet = propertyNameToGet.Replace("_", ".");

            string[] propTokens = propertyNameToGet.Split('.');
            for (int p = 0; p < propTokens.Length; p++)
            {
                // Each intermediate token steps into the next object. The last token's
                // PropertyInfo is returned with propertyObject left on its owner. A missing name
                // at any depth throws instead of returning null.
                switch (p == (propTokens.Length - 1))
                {
                    case true:
                        var pinfo = propertyPathResult.GetProperty(propTokens[p]);
                        if (pinfo == null)
                            throw new Exception(string.Format("[PropertyHelper.GetPropInfo] - Failed to locate property using string {0}", propertyNameToGet));
                        return pinfo;

                    case false:
                        var propinfo = propertyPathResult.GetProperty(propTokens[p]);
                        if (propinfo == null)
                            throw new Exception(string.Format("[PropertyHelper.GetPropInfo] - Failed to locate property using string {0}", propertyNameToGet));
                        // The next type comes from the current object's runtime type and must be
                        // read before the owner advances on the next line. A null intermediate
                        // value makes a later step throw, which the accessors catch.
                        propertyPathResult = propertyObject.GetType().GetProperty(propTokens[p]).PropertyType; // sub-type too
                        propertyObject = propertyObject.GetType().GetProperty(propTokens[p]).GetValue(propertyObject);
                        break;
                }
            }

            return (PropertyInfo)null;
        }

        /// <summary>
        /// The expression is passed unchanged to the generic PropertyHelper&lt;TModel&gt;, which
        /// produces the name.
        /// </summary>
        public static string GetPropertyName<TModel>(Expression<Func<TModel, object>> property)
        {
            return PropertyHelper<TModel>.GetPropertyName(property);
        }

    }
}
