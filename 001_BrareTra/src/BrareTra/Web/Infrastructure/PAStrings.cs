/*
 * Provides the user profiles screen's messages, a capitalising helper and two helpers for site
 * settings. The message methods put a caller's label into fixed English templates, and Capitalize
 * can turn a lower-case label such as LABEL_USER_PROFILE into the start of a sentence.
 */
using System;
using System.Configuration;
using System.Web;

namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// Messages the user profiles screen answers with.
    /// </summary>
    public static class PAStrings
    {
        public const string LABEL_USER_PROFILE = "user profile";
        public const string LABEL_USERS = "users";
        public const string WARNING_PROFILE_ALREADY_EXIST = "A profile with this name already exists.";
        public const string VALIDATION_EXPLANATION_TITLE = "Please correct the fields marked.";
        public const string ERR_DELETE_OBJECT_GENERAL = "The item could not be deleted.";

        public static string MSG_USER_PROFILE_ADDED_TITLE() { return "User profile added."; }
        public static string ERR_ADD_DEL_SERVICE(string label) { return string.Format("{0} could not be saved.", label); }
        public static string ERR_UPDATE_DELETE_SERVICE(string label) { return string.Format("{0} could not be updated.", label); }
        /// <summary>
        /// For example, DELETED_SUCCESS_MSG("user profile", "Basic") gives "user profile 'Basic'
        /// deleted."; the label keeps its case unless Capitalize is applied to it first.
        /// </summary>
        public static string DELETED_SUCCESS_MSG(string label, string name) { return string.Format("{0} '{1}' deleted.", label, name); }
        public static string MSG_OBJECT_NOT_FOUND(string label) { return string.Format("The {0} was not found.", label); }
    }

    public static class PAEnum
    {
        public static string Capitalize(string text)
        {
            // Upper-cases only the first character, using the invariant culture, and keeps the
            // rest as it is, so "users" becomes "Users"; null or empty text comes back unchanged.
            return string.IsNullOrEmpty(text) ? text : char.ToUpperInvariant(text[0]) + text.Substring(1);
        }
    }

    /// <summary>
    /// The site's settings (appSettings) and its cache.
    /// </summary>
    public static class PAConfiguration
    {
        public static bool GetWebConfigurationParamBool(string name)
        {
            bool value;
            // Returns true only when the appSettings value parses as a boolean and is true; a
            // missing key, or a text such as "yes", gives false.
            return bool.TryParse(ConfigurationManager.AppSettings[name], out value) && value;
        }

        public static void ResetPACacheItem(string key)
        {
            HttpRuntime.Cache.Remove(key);
        }
    }
}
