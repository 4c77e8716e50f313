/*
 * Diagnostic page that prints the full path where the license file is expected, under the
 * application domain's base directory, and whether a file exists there.
 */
using System;
using Microsoft.SharePoint.WebControls;
using System.Web.UI;
using System.IO;
using System.Web;

namespace ProcessMap.SharePoint.Core.WebPages
{

    /// <summary>
    /// Shows where the license file is expected and whether it exists.
    /// </summary>
    public class LicenseTest : LayoutsPageBase
    {
        protected override void CreateChildControls()
        {
            var licenseFile = "beldaviaLicense.config";
            // The file name is combined with the application domain's base directory, so the check
            // looks in the web application's root folder.
            licenseFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, licenseFile);

            var fi = new FileInfo(licenseFile);

            var l = new LiteralControl("LicenseFile:" + licenseFile + " " + (fi.Exists ? "[Exists]" : "[Is Missing]"));
            Controls.Add(l);
        }
    }
}
