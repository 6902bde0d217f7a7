using System;
using System.Globalization;
using System.Linq;
using System.Web.Mvc;

namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// The date and number formats of the browser's first language that names a culture, so that the model
    /// binder reads a date the way the user typed it; the site's culture when the request names none.
    /// </summary>
    public class PAProvideDateTime : IFormatProvider
    {
        private readonly CultureInfo _culture;

        public PAProvideDateTime(ControllerContext controllerContext)
        {
            var languages = controllerContext?.HttpContext?.Request?.UserLanguages ?? new string[0];
            _culture = languages.Select(l => l.Split(';')[0].Trim())
                .Select(l => CultureInfo.GetCultures(CultureTypes.AllCultures).FirstOrDefault(c => c.Name.Equals(l, StringComparison.OrdinalIgnoreCase)))
                .FirstOrDefault(c => c != null) ?? CultureInfo.CurrentCulture;
        }

        public object GetFormat(Type formatType)
        {
            return _culture.GetFormat(formatType);
        }
    }
}
