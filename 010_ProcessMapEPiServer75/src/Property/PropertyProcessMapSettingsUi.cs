namespace ProcessMap.EPiServer75.Property
{
    using System.Globalization;
    using System.Web.UI.WebControls;

    using EPiServer.Core.PropertySettings;

    /// <summary>
    /// The admin control that edits <see cref="PropertyProcessMapSettings"/>: the width and the height of the map.
    /// </summary>
    public class PropertyProcessMapSettingsUi : CompositeControl
    {
        private readonly TextBox _width = new TextBox { ID = "Width" };
        private readonly TextBox _height = new TextBox { ID = "Height" };

        #region public
        /// <summary>
        /// Shows the settings.
        /// </summary>
        /// <param name="propertySettings">
        /// The settings.
        /// </param>
        public void LoadSettingsUI(IPropertySettings propertySettings)
        {
            var settings = (PropertyProcessMapSettings)propertySettings;
            this._width.Text = settings.Width.ToString(CultureInfo.InvariantCulture);
            this._height.Text = settings.Height.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Puts the values entered into the settings.
        /// </summary>
        /// <param name="propertySettings">
        /// The settings.
        /// </param>
        public void UpdateSettings(IPropertySettings propertySettings)
        {
            var settings = (PropertyProcessMapSettings)propertySettings;
            settings.Width = int.Parse(this._width.Text, CultureInfo.InvariantCulture);
            settings.Height = int.Parse(this._height.Text, CultureInfo.InvariantCulture);
        }
        #endregion public

        #region protected
        /// <summary>
        /// Adds the two text boxes.
        /// </summary>
        protected override void CreateChildControls()
        {
            this.Controls.Add(new Label { Text = "Width ", AssociatedControlID = "Width" });
            this.Controls.Add(this._width);
            this.Controls.Add(new Label { Text = " Height ", AssociatedControlID = "Height" });
            this.Controls.Add(this._height);
        }
        #endregion protected
    }
}
