// Stand-in for SharePoint: the code-access permission attribute on object-model calls. The stand-in demands nothing.
namespace Microsoft.SharePoint.Security
{
    using System;
    using System.Security;
    using System.Security.Permissions;

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false), Serializable]
    public sealed class SharePointPermissionAttribute : CodeAccessSecurityAttribute
    {
        public SharePointPermissionAttribute(SecurityAction action) : base(action)
        {
        }

        public bool ObjectModel { get; set; }

        public override IPermission CreatePermission()
        {
            return null;
        }
    }
}
