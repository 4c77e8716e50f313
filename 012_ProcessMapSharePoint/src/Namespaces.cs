// Imported by the pages, nothing used from it.
namespace ProcessMapEditor.ApplicationProtocol { }
