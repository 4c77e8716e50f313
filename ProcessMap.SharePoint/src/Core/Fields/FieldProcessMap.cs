/*
 * Defines a SharePoint multi-line text field type that FieldProcessMapControl renders and edits;
 * both constructors only pass their arguments to the base field.
 */
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Security;
using Microsoft.SharePoint.WebControls;

namespace ProcessMap.SharePoint.Core.Fields
{
    [Guid("E73C4826-E086-4c0b-B93B-DBE5C37D2978")]
    public class FieldProcessMap : SPFieldMultiLineText
    {
        /// <summary>
        /// Each read creates a new control and binds it to this field by its internal name.
        /// </summary>
        public override BaseFieldControl FieldRenderingControl
        {
            // The link demand requires the immediate caller to hold SharePoint object model
            // permission.
            [SharePointPermission(SecurityAction.LinkDemand, ObjectModel = true)]
            get
            {
                BaseFieldControl fieldControl = new FieldProcessMapControl();
                fieldControl.FieldName = InternalName;
                return fieldControl;
            }
        }

        public FieldProcessMap(SPFieldCollection fields, string fieldName) : base(fields, fieldName)
        {
        }

        public FieldProcessMap(SPFieldCollection fields, string typeName, string displayName) : base(fields, typeName,
            displayName)
        {
        }
    }
}
