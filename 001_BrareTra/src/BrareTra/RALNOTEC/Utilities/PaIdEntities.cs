using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Util
{
    /// <summary>
    /// The identity attributes of a user, group or user profile by name (their Attributes), as the rule editors'
    /// condition mappers show the chosen object.
    /// </summary>
    public static class PaIdEntities
    {
        public const string UserNetworkID = "UserNetworkID";
        public const string UserGroupId = "UserGroupId";
        public const string GroupName = "GroupName";
        public const string GroupParentId = "GroupParentId";
        public const string UserProfileId = "UserProfileId";
        public const string ProfileName = "ProfileName";
        public const string ProfileParentId = "ProfileParentId";

        public static string GetNormalisedAttribute(this User user, string name) { return Normalised(user.Attributes, name); }

        public static string GetNormalisedAttribute(this Group group, string name) { return Normalised(group.Attributes, name); }

        public static string GetNormalisedAttribute(this UserProfile profile, string name) { return Normalised(profile.Attributes, name); }

        /// <summary>
        /// The attribute's value without surrounding blanks; null when the object has no such attribute.
        /// </summary>
        private static string Normalised(IEnumerable<PaIdAttribute> attributes, string name)
        {
            var attribute = attributes.FirstOrDefault(a => a.Key == name);
            return attribute == null || attribute.Value == null ? null : attribute.Value.Trim();
        }
    }

    /// <summary>
    /// One identity attribute: its name (a PaIdEntities name) and value.
    /// </summary>
    public class PaIdAttribute
    {
        public PaIdAttribute(string key, object value)
        {
            Key = key;
            Value = value == null ? null : value.ToString();
        }

        public string Key { get; private set; }
        public string Value { get; private set; }
    }
}
