namespace ProcessMap.EPiServer75.Property
{
    using EPiServer.Core;
    using EPiServer.Core.PropertySettings;
    using EPiServer.Data.Dynamic;
    using EPiServer.Framework.DataAnnotations;
    using EPiServer.PlugIn;

    using ProcessMap.EPiServer7.Common;

    /// <summary>
    /// ProcessMap Property to enable ProcessMap functionality on an EPi page.
    /// </summary>
    [EditorHint("processmap")]
    [PropertySettings(typeof(PropertyProcessMapSettings))]
    [PropertyDefinitionTypePlugIn(Description = "ProcessMap Property", DisplayName = "ProcessMap")]
    public class PropertyProcessMap : PropertyProcessMapBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyProcessMap"/> class.
        /// </summary>
        public PropertyProcessMap() : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyProcessMap"/> class.
        /// </summary>
        /// <param name="value">
        /// The data type.
        /// </param>
        public PropertyProcessMap(ProcessMapDataType value)
        {
            // Stores the parsed value directly; the parameterless base constructor path is not
            // used.
            MProcessMapDataType = value;
        }

        #region public
        /// <summary>
        /// Parses the value into a new property.
        /// </summary>
        /// <param name="value">
        /// The value to parse.
        /// </param>
        /// <returns>
        /// A <see cref="PropertyData"/>
        /// </returns>
        public override PropertyData ParseToObject(string value)
        {
            var processMapValue = ProcessMapDataType.Parse(value);

            // Parsing yields a fresh property instance instead of modifying this one.
            return new PropertyProcessMap(processMapValue);
        }

        /// <summary>
        /// Creates the property control.
        /// </summary>
        /// <returns>
        /// A <see cref="IPropertyControl"/>
        /// </returns>
        public override IPropertyControl CreatePropertyControl()
        {
            return new PropertyProcessMapControl();
        }
        #endregion public
    }
}
