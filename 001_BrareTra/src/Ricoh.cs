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
}

#endregion
