// Stand-in for SharePoint: field (column) types; a custom field type derives from these and names its rendering control.
namespace Microsoft.SharePoint
{
    using Microsoft.SharePoint.WebControls;

    public sealed class SPFieldCollection
    {
    }

    public class SPField
    {
        public SPField(SPFieldCollection fields, string fieldName)
        {
            this.InternalName = fieldName;
        }

        public SPField(SPFieldCollection fields, string typeName, string displayName)
        {
            this.InternalName = displayName;
        }

        public string InternalName { get; private set; }

        /// <summary>The control that shows and edits the field in list forms; a plain field has none.</summary>
        public virtual BaseFieldControl FieldRenderingControl
        {
            get { return null; }
        }
    }

    public class SPFieldMultiLineText : SPField
    {
        public SPFieldMultiLineText(SPFieldCollection fields, string fieldName) : base(fields, fieldName)
        {
        }

        public SPFieldMultiLineText(SPFieldCollection fields, string typeName, string displayName) : base(fields, typeName, displayName)
        {
        }
    }
}
