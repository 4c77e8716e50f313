namespace ProcessMap.EPiServer75.Property
{
    using System.Web.UI.WebControls;

    /// <summary>
    /// The admin control that edits <see cref="PropertyProcessMapSettings"/>, as its PropertySettingsUI attribute names it.
    /// </summary>
    public class PropertyProcessMapSettingsUi : CompositeControl
    {
    }
}
