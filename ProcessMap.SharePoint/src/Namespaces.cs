// Imported by the pages, nothing used from it.
namespace ProcessMapEditor.ApplicationProtocol { }
// Imported by the web parts and pages, nothing used from it.
namespace Microsoft.SharePoint.WebPartPages { }
