/*
 * Holds the editor configuration for the admin screen, along with language, font and template
 * lists fetched from the data service on first use. Loading and assigning the configuration both
 * raise ConfigurationChanged. Saving writes whatever Config holds at that moment.
 */
using System;
using Beldavia.Windows.Forms.Mvc;
using ProcessMapEditor.Data;
using ProcessMapEditor.Data.Configuration;
using ProcessMapEditor.Data.V3;

namespace ProcessMap.Admin
{
  public class AdminModel: IModel
  {
    #region Properties

    private EditorConfiguration _config;

    public EditorConfiguration Config
    {
      get { return _config; }
      // Every assignment raises ConfigurationChanged, even when the same instance or null is
      // assigned again.
      set
      {
        _config = value;
        this.OnConfigurationChanged(EventArgs.Empty);
      }
    }

    private string[] _allLanguages;

    public string[] AllLanguages
    {
      get
      {
        // The list is fetched once and cached for the model's lifetime. If the service returns
        // null, it is fetched again on each read.
        if (_allLanguages == null)
        {
          _allLanguages = DataFactory.Instance.DataService.GetAllLanguages();
        }
        return _allLanguages;
      }
    }

    private string[] _allFonts;

    public string[] AllFonts
    {
      get
      {
        if (_allFonts == null)
        {
          _allFonts = DataFactory.Instance.DataService.GetAllFonts();
        }
        return _allFonts;
      }
    }
    
    private ProcessMapItemTemplateList _allTemplates;

    public ProcessMapItemTemplateList AllTemplates
    {
      get
      {
        if (_allTemplates == null)
        {
          _allTemplates = DataFactory.Instance.DataService.GetAllTemplates();
        }
        return _allTemplates;
      }
    }

    #endregion

    #region Event Handlers

    public event EventHandler ConfigurationChanged;

    protected virtual void OnConfigurationChanged(EventArgs e)
    {
      if (ConfigurationChanged != null)
      {
        ConfigurationChanged(this, e);
      }
    }

    #endregion 

    public void LoadConfiguration()
    {
      // Goes through the Config setter, so listeners receive ConfigurationChanged when loading.
      this.Config = ProcessMapEditor.Data.DataFactory.Instance.Configuration;
    }

    public void SaveConfiguration()
    {
      ProcessMapEditor.Data.DataFactory.Instance.DataService.SaveConfiguration(this.Config);
    }
  }
}
