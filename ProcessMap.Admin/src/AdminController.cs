/*
 * Lets an admin view save its working editor configuration through the model, and loads the stored
 * configuration into the model on construction. Saving sets the model's configuration first, then
 * persists it.
 */
using Beldavia.Windows.Forms.Mvc;
using ProcessMapEditor.Data.Configuration;

namespace ProcessMap.Admin
{
  public class AdminController : Controller<IView, AdminModel>
  {
    public AdminController(AdminView view, AdminModel model)
      : base(model)
    {
      // The lambda reads view.WorkConfig each time the action fires, so the save picks up the
      // view's current edits.
      this.RegisterAction(view, "Save", () => this.SaveConfiguration(view.WorkConfig));
      this.Model.LoadConfiguration();
    }

    public void SaveConfiguration(EditorConfiguration config)
    {
      this.Model.Config = config;
      this.Model.SaveConfiguration();
    }

    #region Controller implementation

    protected override void OnPropertyEvent(object source, PropertyEventArgs args)
    {
    }

    #endregion
  }
}
