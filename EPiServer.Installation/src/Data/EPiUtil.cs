using System.IO;
using System.Reflection;

namespace EPiServer.Installation.Data
{
  /// <summary>
  /// Reads the version of EPiServer installed in a web site folder.
  /// </summary>
  public class EPiUtil
  {
    private string _epiVersion;
    private string _webRootPath;

    public EPiUtil(string webRootPath)
    {
      _webRootPath = webRootPath;
    }

    /// <summary>
    /// The assembly version of bin\episerver.dll under the web root, read once without loading the assembly.
    /// Throws when the file is missing or is no assembly.
    /// </summary>
    public string EPiVersion
    {
      get
      {
        if (_epiVersion == null)
        {
          _epiVersion = AssemblyName.GetAssemblyName(Path.Combine(_webRootPath, "bin", "episerver.dll")).Version.ToString();
        }
        return _epiVersion;
      }
    }
  }
}
