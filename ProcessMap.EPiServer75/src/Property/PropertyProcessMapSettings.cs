namespace ProcessMap.EPiServer75.Property
{
    using System.Runtime.Serialization;

    using EPiServer.Core.PropertySettings;
    using EPiServer.Data.Dynamic;

    /// <summary>
    /// The property settings for ProcessMap.
    /// </summary>
    [DataContract]
    [EPiServerDataStore(AutomaticallyRemapStore = true)]
    [PropertySettingsUI(AdminControl = typeof(PropertyProcessMapSettingsUi))]
    public class PropertyProcessMapSettings : PropertySettingsBase
    {
        #region public
        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        [DataMember]
        public int Width { get; set; }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        [DataMember]
        public int Height { get; set; }

        /// <summary>
        /// Get the default property settings in a new instance.
        /// </summary>
        /// <returns>
        /// An dynamic property settings with default values set.
        /// </returns>
        public override IPropertySettings GetDefaultValues()
        {
            // Returns a new instance each time, so a caller changing the defaults cannot affect
            // later calls.
            return new PropertyProcessMapSettings();
        }
        #endregion public
    }
}
