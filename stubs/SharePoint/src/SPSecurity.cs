// Stand-in for SharePoint: elevation and users. The stand-in checks no rights, so code runs as it is and any login
// name stands for a user.
namespace Microsoft.SharePoint
{
    using System;

    public static class SPSecurity
    {
        public delegate void CodeToRunElevated();

        public static void RunWithElevatedPrivileges(CodeToRunElevated secureCode)
        {
            secureCode();
        }
    }

    [Serializable]
    public sealed class SPUserToken
    {
        internal SPUserToken(string loginName)
        {
            this.LoginName = loginName;
        }

        internal string LoginName { get; private set; }
    }

    public sealed class SPUser
    {
        internal SPUser(string loginName)
        {
            this.LoginName = loginName;
        }

        internal string LoginName { get; private set; }

        public SPUserToken UserToken
        {
            get { return new SPUserToken(this.LoginName); }
        }
    }

    public sealed class SPUserCollection
    {
        public SPUser this[string loginName]
        {
            get { return new SPUser(loginName); }
        }
    }
}
