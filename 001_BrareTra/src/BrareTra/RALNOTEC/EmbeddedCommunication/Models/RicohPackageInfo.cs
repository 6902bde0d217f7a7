using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using NLog;

namespace BrareTra.RALNOTEC.EmbeddedCommunication.Models
{
  /// <summary>
  /// Ricoh Package Information
  /// </summary>
  public class RicohPackageInfo : BrareTra.RALNOTEC.Models.ValidateResult
  {
    /// <summary>
    /// Ricoh package software name
    /// </summary>
    public string Name { get; private set; }

    /// <summary>
    /// Software path
    /// </summary>
    public string Path { get; private set; }

    /// <summary>
    /// Ricoh package product Id
    /// </summary>
    public string ProductId { get; private set; }

    /// <summary>
    /// Ricoh Package version
    /// </summary>
    public string Version { get; private set; }

    #region Static Variables

    /// <summary>
    /// Internal Logger
    /// </summary>
    private readonly static ILogger _logger;

    #endregion

    #region Constructor Code

    /// <summary>
    /// Default Constructor
    /// </summary>
    public RicohPackageInfo()
    {
    }

    /// <summary>
    /// Static constructor that initializes the logger of
    /// the RicohPackageInfo class.
    /// </summary>
    static RicohPackageInfo()
    {
      _logger = LogManager.GetCurrentClassLogger();
    }

    #endregion

    #region Public Static Methods

    /// <summary>
    /// Read package information from package input stream
    /// </summary>
    /// <param name="packageStream">package input stream</param>
    /// <returns>Ricoh package information</returns>
    public static RicohPackageInfo Parse(Stream packageStream)
    {
      var result = new RicohPackageInfo();

      // The archive is opened with leaveOpen true, so the caller's stream stays open after
      // parsing; the caller owns and disposes it.
      using (var archive = new ZipArchive(packageStream, ZipArchiveMode.Read, true))
      {
        //Find package XML file, hopefully only one.
        var packageFile = archive.Entries.FirstOrDefault((e) => { return e.FullName.ToLower().EndsWith(".jjj"); });

        // With no matching entry, all four properties stay null rather than throwing, so callers
        // must check Name or ProductId before use.
        if (packageFile != null)
        {
          using (var stream = packageFile.Open())
          {
            // Malformed XML in the entry throws here and escapes Parse; nothing is caught.
            XDocument xdoc = XDocument.Load(stream);
            XElement package_element = xdoc.Root;

            // A missing attribute returns null from Attribute, so .Value throws
            // NullReferenceException; all four attributes are required.
            result.Name = package_element.Attribute("Name").Value;
            result.Path = package_element.Attribute("Path").Value;
            result.ProductId = package_element.Attribute("ProductId").Value;
            result.Version = package_element.Attribute("Version").Value;
          }
        }
      }

      return result;
    }

    /// <summary>
    /// Read package information from package path
    /// </summary>
    /// <param name="packagePath">package path</param>
    /// <returns>Ricoh package information</returns>
    public static RicohPackageInfo Parse(string packagePath)
    {
      // Disposing this stream is safe only because the inner Parse reads everything before
      // returning.
      using (var fileStream = File.OpenRead(packagePath))
        return Parse(fileStream);
    }

    #endregion

    #region Override Methods

    /// <summary>
    /// A SmartSDK package's definition (its Package.xml: the Parse attributes and the service's
    /// StartOrder and StopOrder); null when the file can't be read.
    /// </summary>
    public static RicohPackageInfo Deserialize(string packageDefinitionPath)
    {
      try
      {
        var package_element = XDocument.Load(packageDefinitionPath).Root;
        return new RicohPackageInfo
        {
          Name = (string)package_element.Attribute("Name"),
          Path = (string)package_element.Attribute("Path"),
          ProductId = (string)package_element.Attribute("ProductId"),
          Version = (string)package_element.Attribute("Version"),
          IntStartOrder = (int?)package_element.Attribute("StartOrder") ?? 0,
          IntStopOrder = (int?)package_element.Attribute("StopOrder") ?? 0
        };
      }
      catch (Exception ex)
      {
        _logger.Error(ex, "The package definition {0} could not be read.", packageDefinitionPath);
        return null;
      }
    }

    /// <summary>
    /// The package's cabinet (its file, name and folder), its name on the device, and the start and
    /// stop order of its service.
    /// </summary>
    public FileInfo FileInfo { get; set; }
    public string FileName { get; set; }
    public string FilePath { get; set; }
    public string DevicePackageName { get; set; }
    public int IntStartOrder { get; set; }
    public int IntStopOrder { get; set; }

    /// <summary>
    /// to string method
    /// </summary>
    public override string ToString()
    {
      // Null properties format as empty text, so an unmatched package prints " version:,
      // Productid:,Product:".
      return $"{Name} version:{Version}, Productid:{ProductId},Product:{Path}";
    }

    #endregion
  }
}
