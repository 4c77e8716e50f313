/*
 * Renders the license details as an HTML table in a literal each time the base control loads
 * settings from configuration; the configuration passed in is ignored. The product name, license
 * id, each metadata pair and, when there are any, a restrictions heading and one row per
 * restriction are written in order. A LicenseException replaces the table with an error message,
 * while other exceptions propagate. Saving does nothing.
 */
using System.Text;
using Beldavia.License;
using Microsoft.SharePoint.WebControls;
using ProcessMap.Server;

namespace ProcessMap.SharePoint.Core.WebControls
{
    /// <summary>
    /// Administration control showing the license information
    /// </summary>
    public class ProcessMapAdministrationLicenseSettings : ProcessMapAdministrationEditorSettingsBaseControl
    {
        /// <summary>
        /// Receives raw HTML text, so the license name, metadata, restriction texts and the
        /// exception message are HTML-encoded before they go into it.
        /// </summary>
        protected System.Web.UI.WebControls.Literal licenseInformationLiteral;

        protected override void LoadSettingsFromConfiguration(ProcessMapEditor.Data.Configuration.EditorConfiguration conf)
        {
            string table;
            try
            {
                LicenseData ld = ServerDataFactory.Instance.DataService.GetLicenseData();
                StringBuilder licenseData = new StringBuilder();
                licenseData.Append(@"<table class=""ms-authoringcontrols"">");
                licenseData.AppendFormat("<tr><td>{0}</td><td>{1}</td></tr>", ProcessMap.SharePoint.Properties.ProcessMap.Administration_LicenseSettings_ProductName, Server.HtmlEncode(ld.Name));
                licenseData.AppendFormat("<tr><td>{0}</td><td>{1}</td></tr>", ProcessMap.SharePoint.Properties.ProcessMap.Administration_LicenseSettings_LicenseId, ld.LicenseId);
                foreach (Beldavia.Xml.XMLSerializableDictionaryItem item in ld.MetaData)
                {
                    licenseData.AppendFormat("<tr><td>{0}</td><td>{1}</td></tr>", Server.HtmlEncode(item.Key), Server.HtmlEncode(item.Value));
                }
                // The restrictions heading row is written only when there is at least one
                // restriction; with none, the table ends after the metadata rows.
                if (ld.Restrictions.Count > 0)
                {
                    licenseData.AppendFormat("<tr><td colspan=\"2\"><b>{0}</b></td></tr>", Server.HtmlEncode(ProcessMap.SharePoint.Properties.ProcessMap.Administration_LicenseSettings_RestrictionsTitle));
                }
                for (int i = 0; i < ld.Restrictions.Count; i++)
                {
                    Restriction restriction = ld.Restrictions[i];
                    // Each row is labelled with the restriction's runtime type name, followed by
                    // its description.
                    licenseData.AppendFormat("<tr><td>{0}</td><td>{1}</td></tr>", Server.HtmlEncode(restriction.GetType().Name), Server.HtmlEncode(restriction.Description));
                }
                licenseData.Append("</table>");
                table = licenseData.ToString();
            }
            catch (LicenseException lex)
            {
                // Only a LicenseException becomes this message, built from the localized error
                // text and the encoded exception message.
                table = string.Format("{0}</br>{1}", ProcessMap.SharePoint.Properties.ProcessMap.Administration_LicenseSettings_ErrorReadingLicenseMessage, Server.HtmlEncode(lex.Message));
            }
            licenseInformationLiteral.Text = table;
        }

        protected override void SaveSettingsToConfiguration(ProcessMapEditor.Data.Configuration.EditorConfiguration conf)
        {
            // Nothing to save here. License is user readonly
        }
    }
}
