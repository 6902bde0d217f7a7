using System;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Services.Cloud.Common
{
    public static class EnumDescriptionExtensions
    {
        /// <summary>The text a value is shown with: its Description attribute, else its name (EnumHelper).</summary>
        public static string GetDescriptionAttributeText(this Enum value)
        {
            return value.GetEnumDescription();
        }
    }
}
