/*
 * Adds EPiServer-specific validation and install steps to the generic installer base class.
 * Servers, sites, virtual directories and folders are filtered through ValidateWebFolder. It reads
 * the installed EPiServer version, checks it against optional min and max bounds from the
 * installation configuration, and stores it in EPiVersion. PerformInstallationStep then handles
 * three steps: merging assembly binding redirects into web.config, running bundled SQL scripts
 * against the EPiServer database, and copying module, admin, edit and theme files to paths chosen
 * by EPiVersion. The file-copy step reads EPiVersion, and the redirect XML reads _ePiUtil, so
 * validation and the web.config step must run before the steps that use their results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Configuration;
using System.Data.SqlClient;

using Beldavia.Data;
using Beldavia.DirectoryServices.IIs;
using Beldavia.Installation;
using Beldavia.IO;
using System.Collections;
using EPiServer.Installation;
using EPiServer.Installation.Data;
using Microsoft.Web.Administration;
using EPiServer.Installation.Controls;
using Application = System.Windows.Forms.Application;

namespace EPiServer.Installation
{
  public class Installation : InstallationBaseClass
  {    
    #region Fields

    public const string ConfigurationEpiserverminversion = "EPiServerMinVersion";
    public const string ConfigurationEpiservermaxversion = "EPiServerMaxVersion";

    /// <summary>
    /// Created in the AfterWebConfigurationModified step from the site's physical path;
    /// GetVersionCompabilityString reads its version, so it must be set before that method runs.
    /// </summary>
    private EPiUtil _ePiUtil;
    //version - handle min and max version of EPi	    	 
    private Version _minVersion;
    /// <summary>
    /// Separate flag so that a missing configuration value, cached as a null version, is not looked
    /// up again on every read.
    /// </summary>
    private bool _minVersionChecked = false;
    private Version _maxVersion;
    private bool _maxVersionChecked = false;
    #endregion

    #region Properties

    /// <summary>
    /// Gets a value indicating the minimum version of EPiServer this 
    /// installation is restricted to.
    /// </summary>
    private Version MinVersion
    {
      get 
      {
        // The configuration is read only on the first access. A value such as "5.2" becomes
        // Version 5.2, and a malformed string makes the Version constructor throw from this
        // getter.
        if (!_minVersionChecked)
        {
          _minVersionChecked = true;
          string versionString = this.InstallationConfiguration[ConfigurationEpiserverminversion];
          if (versionString != null)
          {
            _minVersion = new Version(versionString);
          }
        }
        return _minVersion; 
      }
    }

    /// <summary>
    /// Gets a value indicating the maximum version of EPiServer this 
    /// installation is restricted to.
    /// </summary>
    private Version MaxVersion
    {
      get
      {
        if (!_maxVersionChecked)
        {
          // Set before parsing, so a malformed value throws only on the first read; later reads
          // return the still-null field.
          _maxVersionChecked = true;
          string versionString = this.InstallationConfiguration[ConfigurationEpiservermaxversion];
          if (versionString != null)
          {
            _maxVersion = new Version(versionString);
          }
        }
        return _maxVersion;
      }
    }

    /// <summary>
    /// Holds the version of the last folder that passed ValidateWebFolder; it stays null until some
    /// folder passes.
    /// </summary>
    private Version _epiVersion;
    /// <summary>
    /// Gets/Sets the version of EPiServer installed on the webserver.
    /// </summary>
    private Version EPiVersion
    {
      get { return _epiVersion; }
      set { _epiVersion = value; }
    }
    #endregion

    #region methods

    /// <summary>
    /// Performs an installation step.
    /// </summary>
    /// <param name="step">The step to perform.</param>
    public override void PerformInstallationStep(InstallationProcedureSteps step)
    {
      // One args object is shared by the started, error and done notifications, so the Title and
      // Success set in a case are what the error and done handlers see.
      InstallationStepEventArgs e = new InstallationStepEventArgs();
      switch (step)
      {
        #region AfterWebConfigurationModified

        case InstallationProcedureSteps.AfterWebConfigurationModified:
          {
            // Reads EPiServer from the selected site's physical path; GetVersionCompabilityString
            // on the next line depends on this instance.
            _ePiUtil = new EPiUtil(InstallationHelper.PhysicalPath);

            string versionCompabilityString = GetVersionCompabilityString();
            // Adds binding redirects so references to EPiServer 4.x assemblies resolve to the
            // installed version.
            InstallationHelper.WebConfigurationUtil.MergeXmlData(versionCompabilityString);
            break;
          }

        #endregion

        #region add data to EPiServer database

        // Runs the .sql scripts shipped in the installer's "Files\Database EPi" folder against the
        // EPiServer database.
        case InstallationProcedureSteps.AfterDatabaseCreated:
          {
            //Stop if there's nothing to execute.            
            DirectoryInfo sqlStringsFolder = new DirectoryInfo(Application.StartupPath + "\\Files\\Database EPi");
            if (!sqlStringsFolder.Exists)
              return;
                                    
            // Returns without any event unless there is at least one .sql file in the folder
            // itself, its "procedures" subfolder or its "tables" subfolder. For example, a folder
            // holding only tables\a.sql still proceeds.
            if (!((System.IO.Directory.GetFiles(sqlStringsFolder.FullName, "*.sql").Length > 0)
           || (System.IO.Directory.Exists(sqlStringsFolder.FullName + "/procedures")
           && (System.IO.Directory.GetFiles(sqlStringsFolder.FullName + "/procedures", "*.sql").Length > 0))
           || (System.IO.Directory.Exists(sqlStringsFolder.FullName + "/tables") && (System.IO.Directory.GetFiles(sqlStringsFolder.FullName + "/tables", "*.sql").Length > 0))))
              return;

            // The started event is raised only after scripts were found, so an empty script folder
            // produces no progress entry at all.
            e.Title = "Add data to EPiServer database";
            e.Success = false;
            this.OnInstallationStepStarted(e);

            try
            {
              //Connect to the EPiServer database.
              //If we fail to connect it's okay to throw an exception, this procedure must be 
              //successfully completed to use EPiServer.
              string epiConnectionString = DataFactory.Instance.GetEPiConnection();

              SqlConnection con = new SqlConnection(epiConnectionString);
              bool result = SqlUtil.RunInstallationScript(con, sqlStringsFolder);
              // A false result is turned into an exception so that it is reported through the
              // general catch below.
              if (!result)
                throw new Exception("Failed to run EPiDB Installation scripts.");
              
              e.Success = true;
            }
            catch (WebConfigEncryptedException ex)
            {
              Log.Error("Failed to run EPiDB Installation scripts since connection string is encrypted", ex);
              e.Message = "Error : Failed to run EPiDB Installation scripts since connection string is encrypted.";
              OnErrorOccuredInInstallation(e);              
            }
            catch (Exception ex)
            {
              Log.Error("Error adding data to episerver database",ex);
              e.Message = "Error : " + ex.Message + "\n\n" + ex.StackTrace;
              this.OnErrorOccuredInInstallation(e);
            }
            // Raised on both success and failure; e.Success tells the handler which case it was.
            this.OnInstallationStepDone(e);
            break;
          }

        #endregion

        #region AfterFilesCopied

        case InstallationProcedureSteps.AfterFilesCopied:
          {
          //Files added by the installation will need to be copied 
          //to the webberver.
          List<string> failedFilesToCopy = new List<string>();
          e.Title = "Copy files for epi";
          e.Success = false;
          this.OnInstallationStepStarted(e);

          try
          {
            //Copy EPiVpp Module files
            if (Directory.Exists(Application.StartupPath + "\\Files\\EPiVppModules"))
            {
              try
              {
                // Modules are copied only for major version 7 and above. Any error in this block,
                // including a null EPiVersion or a missing basePath, is only logged and does not
                // fail the step.
                if (EPiVersion.Major >= 7)
                {
                  DirectoryInfo sourceDir = new DirectoryInfo(Path.Combine(Application.StartupPath, "Files\\EPiVppModules"));
                  // Looks up appData's basePath under episerver.framework, following configSource
                  // files. If no value is found, the Path.Combine below throws on null and the
                  // error is logged.
                  string sitePath = GetSiteVppPath(Path.Combine(InstallationHelper.PhysicalPath, "web.config"));
                  DirectoryInfo destinationDir = new DirectoryInfo(Path.Combine(sitePath, "Modules"));
                  if (destinationDir.Exists)
                  {
                    IOUtil.CopyDirectory(sourceDir, destinationDir, true, true);  
                  }
                  else
                  {
                    // A path without a drive colon is treated as relative to the site root. For
                    // example, basePath "App_Data" copies to <site>\App_Data\Modules. An absolute
                    // destination that does not exist gets no copy.
                    if(!destinationDir.ToString().Contains(":"))
                    { //To handle only relative paths
                      string PhysicalPath = Path.Combine(InstallationHelper.PhysicalPath, destinationDir.ToString());
                      IOUtil.CopyDirectory(sourceDir, new DirectoryInfo(PhysicalPath), true, true);
                    }
                  }
                }
              }
              catch (Exception ex)
              {
                Log.Error("Error finding module folder", ex);
              }
            }                       
            
            //Copy admin -client files
            if (Directory.Exists(Application.StartupPath + "\\Files\\EPsAdminDir"))
            {
              // Same pattern for admin, edit and themes: the try proposes a path, the catch
              // switches the dialog to manual entry, and the finally always shows the dialog and
              // copies to whatever path it then holds.
              VerifyFolderLocationDialogControl dlg = new VerifyFolderLocationDialogControl();

              try
              {
                string adminPath;
                // Only 5.x with minor 2 or higher takes this branch: 5.2 and 5.3 do, while 5.1 and
                // 6.0 use the uiUrl path below.
                if (this.EPiVersion.Major == 5 && this.EPiVersion.Minor >= 2)
                {
                  //episerver 5 r2, use Admin under the UI provider's physical path if set, else the uiUrl path
                  InstallationHelper.WebConfigurationUtil.AddNamespace("epi", "http://EPiServer.Configuration.EPiServerSection");
                  // Reads the physicalPath attribute of the provider named "UI" under
                  // episerver/virtualPath/providers; the "epi" prefix registered above is needed
                  // for these XPath queries.
                  string adminRhs = InstallationHelper.WebConfigurationUtil.GetApplicationSetting("/configuration/epi:episerver/epi:virtualPath/epi:providers/epi:add[@name='UI']/@physicalPath");
                  if (adminRhs == null)
                  {
                    string uiUrl = InstallationHelper.WebConfigurationUtil.GetApplicationSettingAttribute("/configuration/epi:episerver/epi:sites/epi:site/epi:siteSettings", "uiUrl");
                    Uri uiUri = new Uri(uiUrl);
                    adminPath = InstallationHelper.PhysicalPath + uiUri.AbsolutePath;
                  }
                  else
                  {
                    adminPath = Path.Combine(adminRhs, "Admin");
                  }
                }
                else
                {
                  //not r2, look in web.config, load url from siteSettings and append it to webSite physical path
                  InstallationHelper.WebConfigurationUtil.AddNamespace("epi", "http://EPiServer.Configuration.EPiServerSection");
                  string uiUrl = InstallationHelper.WebConfigurationUtil.GetApplicationSettingAttribute("/configuration/epi:episerver/epi:sites/epi:site/epi:siteSettings", "uiUrl");
                  Uri uiUri = new Uri(uiUrl);
                  adminPath = InstallationHelper.PhysicalPath + uiUri.AbsolutePath;
                }

                DirectoryInfo suggestedAdminDir = new DirectoryInfo(adminPath);
                dlg.DialogTitle = "Verify location of admin folder";
                dlg.ConfirmationText = "Some files need to be added to the \"admin\" path of EPiServer."
                    + Environment.NewLine + "Please verify that the location below is correct." + Environment.NewLine
                    + "If not, please enter the correct path to the admin folder.";
                dlg.PathLabelText = "Suggested path:";
                dlg.SelectedPath = suggestedAdminDir.FullName;
              }
              catch (Exception ex)
              {
                Log.Error("Error finding location of admin folder", ex);
                dlg.DialogTitle = "Specify location of admin folder";
                dlg.ConfirmationText = "Some files need to be added to the \"admin\" path of EPiServer."
                    + Environment.NewLine + "The path to this folder could not be resolved." + Environment.NewLine
                    + "Please enter the correct path.";
                dlg.PathLabelText = "Path:";
                dlg.SelectedPath = "";
              }
              finally
              {
                // The dialog's return value is not checked; the copy uses whatever SelectedPath
                // holds once the dialog closes.
                dlg.ShowDialog();
                string adminPath = dlg.SelectedPath;
                // The shared failure list is passed so that failures are reported once, in the
                // check after the edit copy.
                IOUtil.CopyDirectory(Application.StartupPath + "\\Files\\EPsAdminDir",
                  adminPath, true, true, failedFilesToCopy);
              }
            }

            //Copy edit -client files
            if (Directory.Exists(Application.StartupPath + "\\Files\\EPsEditDir"))
            {
              VerifyFolderLocationDialogControl dlg = new VerifyFolderLocationDialogControl();

              try
              {
                string editPath;
                // Same version rule and lookups as the admin folder, but appending "Edit" to the
                // UI provider's physical path.
                if (this.EPiVersion.Major == 5 && this.EPiVersion.Minor >= 2)
                {
                  //episerver 5 r2, use Edit under the UI provider's physical path if set, else the uiUrl path
                  InstallationHelper.WebConfigurationUtil.AddNamespace("epi", "http://EPiServer.Configuration.EPiServerSection");
                  string editRhs = InstallationHelper.WebConfigurationUtil.GetApplicationSetting("/configuration/epi:episerver/epi:virtualPath/epi:providers/epi:add[@name='UI']/@physicalPath");
                  if (editRhs == null)
                  {
                    string uiUrl = InstallationHelper.WebConfigurationUtil.GetApplicationSettingAttribute("/configuration/epi:episerver/epi:sites/epi:site/epi:siteSettings", "uiUrl");
                    Uri uiUri = new Uri(uiUrl);
                    editPath = InstallationHelper.PhysicalPath + uiUri.AbsolutePath;
                  }
                  else
                  {
                    editPath = Path.Combine(editRhs, "Edit");
                  }
                }
                else
                {
                  //not r2, look in web.config, load url from siteSettings and append it to webSite physical path
                  InstallationHelper.WebConfigurationUtil.AddNamespace("epi", "http://EPiServer.Configuration.EPiServerSection");
                  string uiUrl = InstallationHelper.WebConfigurationUtil.GetApplicationSettingAttribute("/configuration/epi:episerver/epi:sites/epi:site/epi:siteSettings", "uiUrl");
                  Uri uiUri = new Uri(uiUrl);
                  editPath = InstallationHelper.PhysicalPath + uiUri.AbsolutePath;
                }

                DirectoryInfo suggestedEditDir = new DirectoryInfo(editPath);
                dlg.DialogTitle = "Verify location of edit folder";
                dlg.ConfirmationText = "Some files need to be added to the \"edit\" path of EPiServer."
                    + Environment.NewLine + "Please verify that the location below is correct." + Environment.NewLine
                    + "If not, please enter the correct path to the edit folder.";
                dlg.PathLabelText = "Suggested path:";
                dlg.SelectedPath = suggestedEditDir.FullName;
              }
              catch (Exception ex)
              {
                Log.Error("Error finding location of edit folder", ex);
                dlg.DialogTitle = "Specify location of edit folder";
                dlg.ConfirmationText = "Some files need to be added to the \"edit\" path of EPiServer."
                    + Environment.NewLine + "The path to this folder could not be resolved." + Environment.NewLine
                    + "Please enter the correct path.";
                dlg.PathLabelText = "Path:";
                dlg.SelectedPath = "";
              }
              finally
              {
                dlg.ShowDialog();
                string editPath = dlg.SelectedPath;
                IOUtil.CopyDirectory(Application.StartupPath + "\\Files\\EPsEditDir",
                  editPath, true, true, failedFilesToCopy);
              }
            }

            // Builds one message from all collected failures; two failures give "2 files failed to
            // copy:" followed by each path on its own line. Throwing here skips the remaining work
            // and reports through the outer catch.
            if (failedFilesToCopy.Count > 0)
            {
              string msg = failedFilesToCopy.Count + " files failed to copy:";
              for (int i = 0; i < failedFilesToCopy.Count; i++)
              {
                msg += Environment.NewLine + failedFilesToCopy[i];
              }
              throw new Exception(msg);
            }             
            
            //Update last write time of the first language file
            DirectoryInfo dinfo = new DirectoryInfo(new DirectoryInfo(InstallationHelper.PhysicalPath).FullName + "\\lang");
            if (dinfo.Exists && EPiVersion.Major < 5)
            {
              FileInfo[] finfo = dinfo.GetFiles("*.xml");
              if (finfo.Length > 0)
              {
                try
                {
                  // The file touched is the first one returned by GetFiles; a failure here is only
                  // a warning and does not fail the step.
                  finfo[0].LastWriteTime = DateTime.Now;
                }
                catch (Exception ex)
                {
                  Log.Warn("Couldn't update last write time on file " + finfo[0], ex);
                }
              }
            } 

            //Copy App_Themes files
            if (Directory.Exists(Application.StartupPath + "\\Files\\App_ThemesDir"))
            {
              VerifyFolderLocationDialogControl dlg = new VerifyFolderLocationDialogControl();
              try
              {
                // Defaults to <site>\App_Themes\Default. For 5.2 and later, the physicalPath of
                // the "App_Themes_Default" provider replaces the default when present.
                string themePath = InstallationHelper.PhysicalPath + "\\App_Themes\\Default";
                if (this.EPiVersion.Major == 5 && this.EPiVersion.Minor >= 2)
                {
                  //episerver 5 r2, get app_theme physical path from web.config
                  InstallationHelper.WebConfigurationUtil.AddNamespace("epi", "http://EPiServer.Configuration.EPiServerSection");
                  string themeRhs = InstallationHelper.WebConfigurationUtil.GetApplicationSetting("/configuration/epi:episerver/epi:virtualPath/epi:providers/epi:add[@name='App_Themes_Default']/@physicalPath");
                  if (themeRhs != null)
                  {
                    themePath = themeRhs;
                  }
                }
                
                DirectoryInfo suggestedThemeDir = new DirectoryInfo(themePath);
                dlg.SelectedPath = suggestedThemeDir.FullName;

                dlg.DialogTitle = "Verify location of App_Themes folder";
                dlg.ConfirmationText = "Some files need to be added to the \"App_Themes\" folder of EPiServer."
                    + Environment.NewLine + "Please verify that the location below is correct." + Environment.NewLine
                    + "If not, please enter the correct path to the App_Themes folder.";
                dlg.PathLabelText = "Suggested path:";
              }
              catch (Exception ex)
              {
                Log.Error("Cannot find the App_Themes folder", ex);
                dlg.DialogTitle = "Specify location of App_Themes folder";
                dlg.ConfirmationText = "Some files need to be added to the \"App_Themes\" folder of EPiServer."
                    + Environment.NewLine + "The path to this folder could not be resolved." + Environment.NewLine
                    + "Please enter the correct path.";
                dlg.PathLabelText = "Path:";
                dlg.SelectedPath = "";
              }
              finally
              {
                dlg.ShowDialog();
                string themePath = dlg.SelectedPath;
                IOUtil.CopyDirectory(Application.StartupPath + "\\Files\\App_ThemesDir",
                  themePath, true, true, failedFilesToCopy);
              }
            }

            // Any failures from before the theme copy already caused a throw above, so at this
            // point the list holds only theme copy failures.
            if (failedFilesToCopy.Count > 0)
            {
              string msg = failedFilesToCopy.Count + " files failed to copy:";
              for (int i = 0; i < failedFilesToCopy.Count; i++)
              {
                msg += Environment.NewLine + failedFilesToCopy[i];
              }
              throw new Exception(msg);
            }
            
            e.Success = true;
          }
          catch (Exception ex)
          {
            Log.Error("Error processing AfterFileCopy step",ex);
            e.Message = "Error : " + ex.Message + "\n\n" + ex.StackTrace;
            this.OnErrorOccuredInInstallation(e);
          }
          this.OnInstallationStepDone(e);
          break;
        }
                #endregion
      }
    }

    /// <summary>
    /// Get the value of the VPP Path from the web.config file
    /// </summary>
    /// <param name="configFilePath"></param>
    /// <returns></returns>
    public string GetSiteVppPath(string configFilePath)
    {
        // Follows configuration → episerver.framework → appData and returns its basePath
        // attribute, or null when no attribute value is found.
        XmlNode root = GetConfigRoot(configFilePath);
        XmlNode node1 = GetConfigNode(root, "episerver.framework");
        XmlNode node2 = GetConfigNode(node1, "appData");
        return GetConfigAttribute(node2, "basePath");
    }
    /// <summary>
    /// Get the web.config root element.
    /// </summary>
    /// <param name="configFilePath"></param>
    /// <returns></returns>
    private XmlNode GetConfigRoot(string configFilePath)
    {
        // ConfigXmlDocument.Load throws if the file is missing or is not well-formed XML.
        ConfigXmlDocument doc = new ConfigXmlDocument();
        doc.Load(configFilePath);
        return doc.DocumentElement;
    }
    /// <summary>
    /// get a specific element from webconfig
    /// </summary>
    /// <param name="root"></param>
    /// <param name="section"></param>
    /// <returns></returns>
    private XmlNode GetConfigNode(XmlNode root, string section)
    {
        // Looks for a direct child with this name first. If there is none and the node has a
        // configSource attribute, it loads that file relative to the site root and searches from
        // its root element instead. For example, an <episerver.framework
        // configSource="framework.config"/> stub is resolved by finding appData inside
        // framework.config.
        XmlNode node = root.SelectSingleNode(section);
        if (node != null) { return node; }
        if (root.Attributes != null && root.Attributes["configSource"] != null)
        {
            // search section in a config source
            root = GetConfigRoot(Path.Combine(InstallationHelper.PhysicalPath, root.Attributes["configSource"].Value));
            return GetConfigNode(root, section);
        }
        else
            return null;
    }

    /// <summary>
    /// get the value of an attribute from webconfig
    /// </summary>
    /// <param name="root"></param>
    /// <param name="attributeName"></param>
    /// <returns></returns>
    private string GetConfigAttribute(XmlNode root, string attributeName)
    {
        // A null node from a failed section lookup gives null, so GetSiteVppPath returns null
        // instead of throwing at this level.
        if (root == null || root.Attributes == null)
            return null;
        if (root.Attributes[attributeName] == null)
        {
            // When the attribute is absent but the element points to a separate file through
            // configSource, the lookup is repeated on that file's root element.
            if (root.Attributes["configSource"] != null)
            {
                // get the config from config source
                root = GetConfigRoot(Path.Combine(InstallationHelper.PhysicalPath, root.Attributes["configSource"].Value));
                return GetConfigAttribute(root, attributeName);
            }
            else
                return null;
        }
        else
            return root.Attributes[attributeName].Value;
    }

    /// <summary>
    /// Checks if a webfolder is compatible with the installation, 
    /// i.e. has the correct version of EPiServer installed.
    /// </summary>
    /// <returns>True if compatible otherwise false.</returns>
    private bool IsWebFolderCompatible(string folderPath)
    {
      // Turns any validation failure into false with a warning, for the filter methods. A
      // successful check also overwrites EPiVersion, so filtering leaves it set to the last
      // compatible folder examined.
      try
      {
        ValidateWebFolder(folderPath);
        return true;
      }
      catch (Exception e)
      {
        Beldavia.Installation.Log.Warn("Webfolder validation failed for " + folderPath, e);
        return false;     
      }
    }

    /// <summary>
    /// Ensures compatibility with a specific webfolder.
    /// </summary>
    /// <param name="folder">The webfolder to validate.</param>
    private void ValidateWebFolder(string folder)
    {
      Version epiVersion;
      EPiUtil epiUtil;
      try
      {
        //Get the EPiservers version from the web folder.
        epiUtil = new EPiUtil(folder);
        // Any failure to read or parse the version is reported as one message that EPiServer is
        // not installed.
        epiVersion = new Version(epiUtil.EPiVersion);
      }
      catch
      {
        throw new ApplicationException("EPiServer is not installed on this website");
      }
      //Compare min version, max version and the one installed on the web server
      if (this.MinVersion != null)
      {
        // Both bounds are inclusive. With min 5.2, an installed 5.1.500 is rejected, and 5.2
        // itself passes.
        if (this.MinVersion > epiVersion)
        {
          throw new ApplicationException(
            "This installation is restricted to EPiServer version " + 
            this.MinVersion + " or greater." + 
            "\nThis webserver has EPiServer version " + 
            epiVersion + " installed.");
        }
      }
      if (this.MaxVersion != null)
      {
        if (this.MaxVersion < epiVersion)
        {
          throw new ApplicationException(
            "This installation is restricted to EPiServer version " + 
            this.MaxVersion + " or lower." +
            "\nThis webserver has EPiServer version " + 
            epiVersion + " installed.");
        }
      }
      // Reached only when both bounds pass, so EPiVersion never holds an out-of-range version.
      EPiVersion = epiVersion;      
    }

    /// <summary>
    /// Overload for the Beldavia IIs types; validation exceptions, with their version messages, go
    /// back to the caller instead of being logged.
    /// </summary>
    public override void ValidateSelectedWebServer(IIsWebServer server, IIsWebFolder folder)
    {
      this.ValidateWebFolder(folder.PhysicalPath);  
    }

    /// <summary>
    /// Overload for Microsoft.Web.Administration sites; only the chosen virtual directory's
    /// physical path is validated.
    /// </summary>
    public override void ValidateSelectedWebServer(Site site, VirtualDirectory virtualDirectory)
    {
      this.ValidateWebFolder(virtualDirectory.PhysicalPath);
    }

    /// <summary>
    /// A server is kept if its root folder is compatible. Otherwise it is kept if any folder
    /// directly in the root's WebFolders passes FilterWebFolders, which checks only that array and
    /// not deeper levels.
    /// </summary>
    public override IIsWebServer[] FilterWebServers(IIsWebServer[] servers)
    {
      ArrayList validWebServers = new ArrayList();

      foreach (IIsWebServer currentWebServer in servers)
      {
        if (this.IsWebFolderCompatible(currentWebServer.RootVirtualDir.PhysicalPath))
        {
          validWebServers.Add(currentWebServer);
        }
        else
        {
          //Do a check of all the webfolders as well
          IIsWebFolder[] validWebFolders = FilterWebFolders(currentWebServer.RootVirtualDir.WebFolders);
          if (validWebFolders != null && validWebFolders.Length > 0)
          {
            validWebServers.Add(currentWebServer);
          }
        }
      }
      // ArrayList.ToArray with a type gives a typed array, so the as cast yields IIsWebServer[],
      // empty when no server qualified.
      return validWebServers.ToArray(typeof(IIsWebServer)) as IIsWebServer[];
    }

    /// <summary>
    /// A site is kept when any virtual directory of any of its applications is compatible; both
    /// loops stop at the first match.
    /// </summary>
    public override List<Site> FilterWebServers(List<Site> servers)
    {
      List<Site> validWebServers = new List<Site>();
      
      foreach (Site x in servers)
      {
        bool isValid = false;
        foreach (Microsoft.Web.Administration.Application apps in x.Applications)
        {          
          foreach (VirtualDirectory vDirs in apps.VirtualDirectories)
          {
            if (this.IsWebFolderCompatible(vDirs.PhysicalPath))
            {
              isValid = true;
              break;
            }
          }
          if (isValid)
            break;
        }
        if(isValid)
          validWebServers.Add(x);
      }
      return validWebServers;
    }

    /// <summary>
    /// Keeps only virtual directories whose physical path passes validation, in their original
    /// order.
    /// </summary>
    public override List<VirtualDirectory> FilterWebVirtualDirs(List<VirtualDirectory> virtualDirectories)
    {
      List<VirtualDirectory> validWebVirtualDirectories = new List<VirtualDirectory>();
      foreach (VirtualDirectory virtualDirectory in virtualDirectories)
      {
        if (this.IsWebFolderCompatible(virtualDirectory.PhysicalPath))
        {
          validWebVirtualDirectories.Add(virtualDirectory);
        }
      }
      return validWebVirtualDirectories;
    }

    /// <summary>
    /// Checks only the folders in the given array, not their subfolders.
    /// </summary>
    public override IIsWebFolder[] FilterWebFolders(IIsWebFolder[] folders)
    {
      ArrayList validWebFolders = new ArrayList();
      foreach (IIsWebFolder webFolder in folders)
      {
        if (this.IsWebFolderCompatible(webFolder.PhysicalPath))
        {
          validWebFolders.Add(webFolder);
        }        
      }
      return validWebFolders.ToArray(typeof(IIsWebFolder)) as IIsWebFolder[];
    }

    /// <summary>
    /// Returns the configurations sections to change version evaluation restrictions on assemblies. 
    /// </summary>
    /// <returns>The configuration string to insert into web.config.</returns>
    private string GetVersionCompabilityString()
    {      
      string xml =
@"
				<configuration>			
					<runtime>
						<assemblyBinding xmlns=""urn:schemas-microsoft-com:asm.v1"">
							<dependentAssembly>
								<assemblyIdentity name=""EPiServer"" publicKeyToken=""8fe83dea738b45b7"" culture=""neutral"" _uniqueElementInParent=""""/>
								<bindingRedirect oldVersion=""4.0.0.0-4.65535.65535.65535"" newVersion=""" + this._ePiUtil.EPiVersion + @""" />
							</dependentAssembly>
							<dependentAssembly>
								<assemblyIdentity name=""EPiServer.Scheduler"" publicKeyToken=""8fe83dea738b45b7"" culture=""neutral"" _uniqueElementInParent=""""/>
								<bindingRedirect oldVersion=""4.0.0.0-4.65535.65535.65535"" newVersion=""" + this._ePiUtil.EPiVersion + @""" />
							</dependentAssembly>
						</assemblyBinding> 
					</runtime>
				</configuration>
";
      return xml;
    }
    #endregion
  }
}
