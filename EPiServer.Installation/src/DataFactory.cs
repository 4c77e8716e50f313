using System;
using Beldavia.Installation;

namespace EPiServer.Installation
{
  /// <summary>
  /// Gives the installer the EPiServer database of the web site being installed to.
  /// </summary>
  public class DataFactory
  {
    private static readonly DataFactory _instance = new DataFactory();

    public static DataFactory Instance
    {
      get { return _instance; }
    }

    /// <summary>
    /// The EPiServer connection string in the selected site's web.config: the "EPiServerDB" connection string,
    /// else the "EPsConnection" application setting.
    /// </summary>
    /// <exception cref="WebConfigEncryptedException">The section holding it is encrypted.</exception>
    public string GetEPiConnection()
    {
      WebConfigurationUtil config = InstallationHelper.WebConfigurationUtil;
      if (config.GetApplicationSetting("/configuration/*[self::connectionStrings or self::appSettings]/@configProtectionProvider") != null)
        throw new WebConfigEncryptedException("The connection strings of the site's web.config are encrypted.");
      string connectionString = config.GetApplicationSetting("/configuration/connectionStrings/add[@name='EPiServerDB']/@connectionString")
        ?? config.GetApplicationSetting("/configuration/appSettings/add[@key='EPsConnection']/@value");
      if (connectionString == null)
        throw new ApplicationException("No EPiServer connection string was found in the web.config of " + InstallationHelper.PhysicalPath);
      return connectionString;
    }
  }
}
