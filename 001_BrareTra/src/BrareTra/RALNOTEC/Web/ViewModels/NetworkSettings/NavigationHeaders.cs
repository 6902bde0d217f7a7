using System.Collections.Generic;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.ViewModels.NetworkSettings
{
    /// <summary>
    /// The heading of a settings page (~/Views/Shared/Header.cshtml): its title, the address the
    /// title links to, and the buttons beside it.
    /// </summary>
    public class NavigationHeaders
    {
        public NavigationHeaders(string title, string url)
        {
            Title = title;
            Url = url;
        }

        public string Title { get; private set; }

        public string Url { get; private set; }

        public List<HeaderButton> Links { get; } = new List<HeaderButton>();
    }

    public enum HeaderButtonType
    {
        Link,
        /// <summary>Submits the page's form.</summary>
        Save
    }

    public class HeaderButton
    {
        public HeaderButton(string text, string url, HeaderButtonType type = HeaderButtonType.Link)
        {
            Text = text;
            Url = url;
            Type = type;
        }

        public string Text { get; private set; }

        public string Url { get; private set; }

        public HeaderButtonType Type { get; private set; }
    }

    /// <summary>
    /// The licence as the network settings page reads it.
    /// </summary>
    public static class License
    {
        /// <summary>
        /// Changes may be applied while the licence in force (the trial too) is valid: the page
        /// needs no licence feature.
        /// </summary>
        public static bool IsNetworkAuditor
        {
            get { return CachedSettings.License != null && CachedSettings.License.LicenseValid; }
        }
    }
}
