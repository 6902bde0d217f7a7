using System.Web;
using System.Web.Mvc;
using Ninject;
using Newtonsoft.Json;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Helpers;

#region RicohEmbeddedPackageInfoViewModel

/// <summary>
/// Upload outcome plus package state for the Ricoh embedded package, which carries two versions:
/// Android and Xlet.
/// </summary>
public class RicohEmbeddedPackageInfoViewModel
{
    public string UploadMessage { get; set; }
    public bool UploadSuccess { get; set; }
    public bool PackageExists { get; set; }
    public string PackageVersion { get; set; }
    public string AndroidEmbeddedVersion { get; set; }
    public string XletEmbdeddedVersion { get; set; }
    /// <summary>The package files of the site's ricoh package folder (SystemSettings.UpdateRicohPackage).</summary>
    public System.Collections.Generic.List<string> AvailablePackages { get; } = new System.Collections.Generic.List<string>();
    public string LatestVersion { get; set; }
    public string ServerStatusInstalledVersion { get; set; }
    /// <summary>A package newer than the installed server status one is there: the embedded app needs rebuilding.</summary>
    public bool RicohLatestUpdateRequired { get { return EmbeddedPackageVersion.UpdateRequired(LatestVersion, ServerStatusInstalledVersion); } }
    public static string TryReadVersion(string fileName) { return EmbeddedPackageVersion.TryRead(fileName); }
}

#endregion

#region LexmarkEmbeddedPackageInfoViewModel

/// <summary>
/// Same shape as the Ricoh model, but the second version is ClassicalEmbeddedVersion instead of
/// Xlet, so the two types are not interchangeable.
/// </summary>
public class LexmarkEmbeddedPackageInfoViewModel
{
    public string UploadMessage { get; set; }
    public bool UploadSuccess { get; set; }
    public bool PackageExists { get; set; }
    public string PackageVersion { get; set; }
    public string AndroidEmbeddedVersion { get; set; }
    public string ClassicalEmbeddedVersion { get; set; }
    /// <summary>The package files of the site's lexmark package folder (SystemSettings.UpdateLexmarkPackage).</summary>
    public System.Collections.Generic.List<string> AvailablePackages { get; } = new System.Collections.Generic.List<string>();
    public string LatestVersion { get; set; }
    public string ServerStatusInstalledVersion { get; set; }
    /// <summary>A package newer than the installed server status one is there: the embedded app needs rebuilding.</summary>
    public bool LexmarkLatestUpdateRequired { get { return EmbeddedPackageVersion.UpdateRequired(LatestVersion, ServerStatusInstalledVersion); } }
    public static string TryReadVersion(string fileName) { return EmbeddedPackageVersion.TryRead(fileName); }
}

#endregion

/// <summary>
/// The version an embedded package's file name carries ("BrareTraLexmark-2.1.0.zip": 2.1.0), compared as
/// the package pages compare them: part by part, as numbers (2.10.0 after 2.9.0).
/// </summary>
internal static class EmbeddedPackageVersion
{
    public static string TryRead(string fileName)
    {
        var match = System.Text.RegularExpressions.Regex.Match(fileName ?? "", @"(\d+(\.\d+)+)\.zip$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        return match.Success ? match.Groups[1].Value : null;
    }

    public static bool UpdateRequired(string latestVersion, string installedVersion)
    {
        return !string.IsNullOrEmpty(latestVersion) && Compare(latestVersion, installedVersion) > 0;
    }

    public static int Compare(string left, string right)
    {
        if (right == null) return left == null ? 0 : 1;
        if (left == null) return -1;
        var a = left.Split('.');
        var b = right.Split('.');
        for (var i = 0; i < System.Math.Max(a.Length, b.Length); i++)
        {
            var x = i < a.Length ? a[i] : "0";
            var y = i < b.Length ? b[i] : "0";
            int xn, yn;
            var c = int.TryParse(x, out xn) && int.TryParse(y, out yn) ? xn.CompareTo(yn) : x.CompareTo(y);
            if (c != 0) return c;
        }
        return 0;
    }
}
