using System.Security.Principal;
using System.Text;
using System.Threading;

namespace Beldavia.Security
{
    /// <summary>
    /// Identity diagnostics. No impersonation is done here: code runs as the current user.
    /// </summary>
    public class Impersonator
    {
        /// <summary>
        /// Names the thread principal's identity and the process user, for log and report text.
        /// </summary>
        public static string GetUserIdentityDiagnostics()
        {
            var sb = new StringBuilder();
            IPrincipal principal = Thread.CurrentPrincipal;
            IIdentity identity = principal != null ? principal.Identity : null;
            if (identity == null)
            {
                sb.Append("Thread principal: (none)");
            }
            else
            {
                sb.AppendFormat("Thread principal: '{0}' (authentication type '{1}', authenticated {2})",
                    identity.Name, identity.AuthenticationType, identity.IsAuthenticated);
            }
            sb.AppendFormat("; process user: '{0}\\{1}'", System.Environment.UserDomainName, System.Environment.UserName);
            return sb.ToString();
        }
    }
}
