using System;
using System.Web;
using EPiServer.Core;
using EPiServer.Data.Entity;
using EPiServer.Editor;
using EPiServer.ServiceLocation;
using EPiServer.Web.Routing;
using ProcessMap.EPiServer7.Common.Core;
using ProcessMap.EPiServerX.Common.Extensions.ProcessMapExtension;
using ProcessMap.Server;
using ProcessMap.Server.Common;

namespace ProcessMap.EPiServer7.Common
{
    /// <summary>
    /// A base class for the ProcessMap property, stored as a long string.
    /// </summary>  
    public abstract class PropertyProcessMapBase : PropertyData
    {
        protected ProcessMapDataType MProcessMapDataType;
        /// <summary>
        /// Must return value-assignable object.
        /// </summary>
        public override object Value
        {
            // Reads through ProcessMapDataType, so a value with an empty filename comes back as
            // null, not as an empty object.
            get { return ProcessMapDataType; }
            set
            {
                // Accepts either a typed value or its stored string form; any other type,
                // including null, throws.
                SetPropertyValue(value, delegate
                    {
                        ProcessMapDataType valueAsType = value as ProcessMapDataType;
                        if (valueAsType != null)
                        {
                            ProcessMapDataType = valueAsType;
                        }
                        else
                        {
                            string valueAsString = value as string;
                            if (valueAsString != null)
                            {
                                // ParseToSelf assigns Value again with the parsed object, which
                                // then takes the typed branch above.
                                ParseToSelf(valueAsString);
                            }
                            else
                            {
                                throw new ArgumentException(string.Format("Passed object must be of type {0} or a string that can be de-serialized to a {0} object.", typeof(string).FullName));
                            }
                        }
                    }
                );
            }
        }

        /// <summary>
        /// Gets or sets the underlying value using properly typed object.
        /// </summary>
        /// <value>The value as the property's type.</value>
        public ProcessMapDataType ProcessMapDataType
        {
            // An empty filename counts as null here too, matching IsNull.
            get { return IsNull ? null : MProcessMapDataType; }
            set
            {
                ThrowIfReadOnly();
                
                // An empty filename clears the property instead of storing an empty object, so
                // IsNull and the database stay in step.
                if (value == null || value.IsNull)
                {
                    Clear();
                }
                else
                {
                    MProcessMapDataType = value;
                    Modified();
                }
            }
        }

        /// <summary>
        /// Must return the value-kind (format) of value this property uses.
        /// </summary>
        public override PropertyDataType Type
        {
            // Stored as a long string: SaveData writes the JSON text, or the legacy ".xml" name
            // after a round trip.
            get { return PropertyDataType.LongString; }
        }

        /// <summary>
        /// Must return the CLI type of value that the property (and therefore <see cref="Value"/>) uses.
        /// The type returned must be assignable to the property <see cref="Value"/>.
        /// </summary>
        public override Type PropertyValueType
        {
            get { return typeof(ProcessMapDataType); }
        }

        /// <summary>
        /// Returns true if value is null or uses a property type and does not have any vale for it.
        /// </summary>
        public override bool IsNull
        {
            get { return MProcessMapDataType == null || MProcessMapDataType.IsNull; }
        }

        /// <summary>
        /// Gets or sets if that property type instance has been modified since it was fetched from database.
        /// </summary>
        /// <exception cref="EPiServer.Core.PropertyDataIsReadOnlyException"><see cref="EPiServer.Core.PropertyData.IsReadOnly"/> was true.</exception>
        public override bool IsModified
        {
            get
            {
                // Counts as modified when either the property itself or the wrapped value changed,
                // since setting Filename marks only the value.
                return base.IsModified ||
                    (MProcessMapDataType != null && MProcessMapDataType.IsModified);
            }
            set
            {
                ThrowIfReadOnly();
                // Reset both flags together; otherwise a saved property would still report
                // IsModified through its value.
                if (MProcessMapDataType != null)
                    MProcessMapDataType.IsModified = value;
                base.IsModified = value;
            }
        }

        protected override void SetDefaultValue()
        {
            ThrowIfReadOnly();
            // Starts from an empty value, which IsNull reports as null until a filename is set.
            MProcessMapDataType = new ProcessMapDataType();
        }

        public override void ParseToSelf(string value)
        {
            Value = ProcessMapDataType.Parse(value);
        }

        /// <summary>
        /// If supported by the plugin, this returns a clone of the property that can be modified.
        /// The returned instance must also be of the same type as the original property instance.
        /// </summary>
        /// <returns></returns>
        public override PropertyData CreateWritableClone()
        {
            // The base clone shares the value reference, so it is replaced with a writable copy;
            // otherwise edits to the clone would hit the read-only original.
            PropertyProcessMapBase propertyClone = (PropertyProcessMapBase)base.CreateWritableClone();

            if (MProcessMapDataType != null)
                propertyClone.MProcessMapDataType = MProcessMapDataType.CreateWritableClone();

            return propertyClone;
        }

        /// <summary>
        /// Creates a copy of the property.
        /// The copy will not be marked as belonging to a page and so cannot be saved to database.
        /// </summary>
        /// <returns>A copy of the property</returns>
        public override PropertyData Copy()
        {
            // Copy replaces the shared reference with a member-wise copy of the value.
            PropertyProcessMapBase propertyClone = (PropertyProcessMapBase)base.Copy();

            if (MProcessMapDataType != null)
                propertyClone.MProcessMapDataType = MProcessMapDataType.Copy();

            return propertyClone;
        }

        public override object SaveData(PropertyDataCollection properties)
        {
            // An empty filename saves as an empty string, which Parse reads back as an empty
            // value.
            return ProcessMapDataType != null ? ProcessMapDataType.ToString() : string.Empty;
        }
    }
}
